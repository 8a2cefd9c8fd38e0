using UnityEngine;

/// <summary>
/// The fight's shared sounds: fist and foot loops of the super attacks (and their hits), and the heal.
/// </summary>
public class GameVaraibles : MonoBehaviour
{
    public static GameVaraibles instance;

    public NTSound FistSound;
    public NTSound FootSound;
    public NTSound HealSound;

    void Awake()
    {
        instance = this;
    }
}
