using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the fighters from the ragdoll prefab, each on a free layer Ragdoll1..Ragdoll6 (given back
/// when its ragdoll is destroyed), and reckons the damage of their hits.
/// </summary>
public class FightersController : MonoBehaviour
{
    public static FightersController instance;

    public RagdollController playerRagdollController;
    public List<RagdollController> enemyRagdollControllers = new List<RagdollController>();

    public RagdollController ragdollPrefab;
    public StickmanShadow shadowPrefab;
    /// <summary>
    /// Where the fighters stand at the start: the player at the first point, the enemies at the next.
    /// </summary>
    public Vector2[] spawnPoints;
    /// <summary>
    /// The ground line the shadows keep to.
    /// </summary>
    public float shadowY;

    private const int layersCount = 6;
    private bool[] busyLayers = new bool[layersCount];

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The player (base parameters of the player's level, the worn items' bonuses as additional
    /// parameters) and the level's enemies.
    /// </summary>
    public void MakeFighters(LevelInfo level)
    {
        RagdollParameters bonus = new RagdollParameters();
        foreach (string id in new string[] { PlayerStickmanProfile.HelmetId, PlayerStickmanProfile.LeftHandId, PlayerStickmanProfile.RightHandId, PlayerStickmanProfile.ChestGuardId, PlayerStickmanProfile.BootsId })
        {
            RagdollParameters item = AllXmlParameters.itemsInfo.GetItemParameters(id).bonus;
            // Summed field by field: the + operator clamps at zero and would lose an item's minus.
            bonus = new RagdollParameters(bonus.attack + item.attack, bonus.defence + item.defence, bonus.maxHealth + item.maxHealth,
                bonus.rage + item.rage, bonus.block + item.block, bonus.maxSpeed + item.maxSpeed);
        }
        RagdollParameters player = AllXmlParameters.baseParametersInfo.GetBaseParameters(PlayerStickmanProfile.PlayerLevel).baseParameters;
        playerRagdollController = MakeFighter("Player", 1, player, bonus, spawnPoints[0]);
        playerRagdollController.setPlayer();
        playerRagdollController.isResurrectable = true;

        for (int i = 0; i < level.items.Count; i++)
        {
            RagdollController enemy = MakeFighter("Enemy" + (i + 1), 2, level.items[i].parameters, new RagdollParameters(), spawnPoints[i + 1]);
            enemy.setEnemy();
            enemy.Head.AddComponent<AIRagdollController>();
            enemyRagdollControllers.Add(enemy);
        }
    }

    public RagdollController MakeFighter(string name, int team, RagdollParameters baseParameters, RagdollParameters additionalParameters, Vector2 position)
    {
        int number = System.Array.IndexOf(busyLayers, false) + 1;
        busyLayers[number - 1] = true;
        RagdollController fighter = Instantiate(ragdollPrefab, position, Quaternion.identity);
        fighter.name = name;
        int layer = LayerMask.NameToLayer("Ragdoll" + number);
        foreach (Transform part in fighter.GetComponentsInChildren<Transform>(true))
        {
            part.gameObject.layer = layer;
        }
        fighter.team = team;
        fighter.baseParameters = baseParameters;
        fighter.additionalParameters = additionalParameters;
        fighter.Init();
        CameraScaler.AddObjectToList(fighter.Body.transform);
        Instantiate(shadowPrefab, fighter.transform).Init(fighter.Body.transform, shadowY);
        return fighter;
    }

    public void ReturnLayerNumberToFree(int layerNumber)
    {
        busyLayers[layerNumber - 1] = false;
    }

    /// <summary>
    /// A hit of the dealer's fighter on the catcher's: its attack (plus its rage in rage mode) times
    /// both multipliers, less the catcher's defence, less its block in percent; nothing while the
    /// catcher's shield is up or from a fighter down.
    /// </summary>
    public static void DealDamage(DamageDealer dealer, DamageCatcher catcher, Collision2D collision)
    {
        RagdollController attacker = dealer.ragdollController;
        RagdollController target = catcher.ragdollController;
        if (target.isShield || !attacker.isActive)
        {
            return;
        }
        RagdollParameters attack = attacker.totalParameters;
        RagdollParameters defence = target.totalParameters;
        float damage = (attack.attack + (attacker.isRageMode ? attack.rage : 0)) * dealer.damageMultiplyer * catcher.damageMultiplyer;
        damage = Mathf.Max(0, damage - defence.defence) * (100 - defence.block) / 100f;
        target.RecieveDamage(damage);
    }
}
