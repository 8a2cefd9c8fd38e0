/*
 * Fades out and removes one ragdoll body part: DestroyPart waits five seconds, tweens every child
 * sprite's alpha to zero over two seconds, then calls the given callback before destroying the
 * object.
 */
using UnityEngine;

public class RagdollPart : MonoBehaviour {
	public RagdollController ragdollController;

	private SpriteRenderer[] destroyRenderers;

	void Start(){
		ragdollController = transform.parent.GetComponent<RagdollController>();
	}

	public void DestroyPart(System.Action onCompleteAction){
		destroyRenderers = GetComponentsInChildren<SpriteRenderer>();
		LeanTween.delayedCall(gameObject, 5, () => {
			// The starting alpha comes from the first renderer only.
			LeanTween.value(gameObject, destroyRenderers[0].color.a, 0, 2f)
				.setOnUpdate(ChangeColorOnDestroyedRenderers)
				.setOnComplete(() => {
					onCompleteAction();
					Destroy(gameObject);
				});
		});
	}
	private void ChangeColorOnDestroyedRenderers(float value){
		foreach (var renderer in destroyRenderers) {
			Color color = renderer.color;
			color.a = value;
			renderer.color  = color;
		}
	}
}
