using UnityEngine;

public class MyFinish : MonoBehaviour
{
    public void ShowFinish(int stars) { throw new System.NotImplementedException("The fight (issue 9)"); }
}
