using UnityEngine;
using UnityEngine.UI;

public class Game : MonoBehaviour
{
    public static Game instance;

    public PopupPanel pausePopup;
    public PopupPanel finishPopup;
    public PopupPanel shopPopup;
    public Button backButton;

    protected virtual void Awake() { throw new System.NotImplementedException("The fight (issue 9)"); }
    protected virtual void Start() { throw new System.NotImplementedException("The fight (issue 9)"); }
    protected virtual void Update() { throw new System.NotImplementedException("The fight (issue 9)"); }
    protected virtual void OnDestroy() { throw new System.NotImplementedException("The fight (issue 9)"); }
    protected virtual void LoadFinishData(bool success) { throw new System.NotImplementedException("The fight (issue 9)"); }
    public void InvokePause(float delay) { throw new System.NotImplementedException("The fight (issue 9)"); }
}
