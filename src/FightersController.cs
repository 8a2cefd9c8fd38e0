using UnityEngine;

public class FightersController : MonoBehaviour
{
    public static FightersController instance;

    public RagdollController playerRagdollController;

    public void ReturnLayerNumberToFree(int layerNumber) { throw new System.NotImplementedException("The fight (issue 9)"); }

    public static void DealDamage(DamageDealer dealer, DamageCatcher catcher, Collision2D collision) { throw new System.NotImplementedException("The fight (issue 9)"); }
}
