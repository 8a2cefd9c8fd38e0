/*
 * Slides two menu stickmen into place. Their scene positions are kept as targets, they jump to the
 * start markers, and after a delay each one tweens back with an ease-out curve.
 */
using UnityEngine;

public class MenuAnimation : MonoBehaviour
{
    public GameObject LeftStickman;
    public GameObject RightStickman;
    public Transform startLeftPosition;
    public Transform startRightPosition;
    private Vector3 endLeftPosition;
    private Vector3 endRightPosition;
    public float tweenTime = 0.5f;
    public float delayTime = 0.5f;

    void Start()
    {
        LeanTween.cancel(LeanTween.tweenEmpty, false);
        endLeftPosition = LeftStickman.transform.position;
        endRightPosition = RightStickman.transform.position;
        LeftStickman.transform.position = startLeftPosition.position;
        RightStickman.transform.position = startRightPosition.position;
        // Both the delay and the moves ignore time scale, so they still run while the game's time
        // scale is zero.
        LeanTween.delayedCall(delayTime, StartAnimation).setIgnoreTimeScale(true);
    }

    void StartAnimation()
    {
        LeanTween.move(LeftStickman, endLeftPosition, tweenTime).setEase(LeanTweenType.easeOutQuad)
        .setIgnoreTimeScale(true);
        LeanTween.move(RightStickman, endRightPosition, tweenTime).setEase(LeanTweenType.easeOutQuad)
        .setIgnoreTimeScale(true);
    }
}
