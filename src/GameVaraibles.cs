using UnityEngine;

public class GameVaraibles : MonoBehaviour
{
    public static GameVaraibles instance;

    public NTSound FistSound;
    public NTSound FootSound;
    public NTSound HealSound;

    void Awake() { throw new System.NotImplementedException("The fight (issue 9)"); }
}
