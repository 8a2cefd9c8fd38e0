using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController instance;
    public static bool isGameStarted;

    public Rect playingArena;
    public PopupPanel countDownPopup;

    void Start() { throw new System.NotImplementedException("The fight (issue 9)"); }
}
