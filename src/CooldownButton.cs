using UnityEngine;

public class CooldownButton : MonoBehaviour
{
    public void StartCount() { throw new System.NotImplementedException("The fight (issue 9)"); }
}
