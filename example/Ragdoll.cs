using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// The ragdoll fighter prefab (about 3 units tall, standing on its root): the head carries the
    /// move controller and the other parts hang on it by hinge joints, each part placed at its
    /// joint with its collider reaching along the limb. Head and body catch damage and show the
    /// health fillers; fists and feet deal it, sound and push. The indicator, the stripes, the rage
    /// (power) and shield renderers are sprites on the parts.
    /// </summary>
    static RagdollController Ragdoll(GameObject holder)
    {
        GameObject root = Obj("Ragdoll", holder);
        RagdollController ragdoll = Add<RagdollController>(root);
        CircleCollider2D area = Add<CircleCollider2D>(root);
        area.radius = 1.6f;
        area.isTrigger = true;
        ragdoll.playerIndicator = Sprite("indicator_player");
        ragdoll.enemyIndicator = Sprite("indicator_enemy");

        ragdoll.Head = Part("Head", root, null, 0, 1.2f, Vector2.zero);
        Add<CircleCollider2D>(ragdoll.Head).radius = 0.3f;
        Add<RagdollMoveController>(ragdoll.Head);
        Add<DamageCatcher>(ragdoll.Head).damageMultiplyer = 1.5f;
        ragdoll.indicator = Decor("Indicator", ragdoll.Head, 0, 0.6f, true);
        ragdoll.headStripe = Decor("Stripe", ragdoll.Head, 0, 0, true);
        Filler(ragdoll.Head);

        ragdoll.Body = Part("Body", root, ragdoll.Head, 0, 0.9f, new Vector2(0, -1.2f), 0.3f);
        Add<DamageCatcher>(ragdoll.Body).damageMultiplyer = 1f;
        ragdoll.bodyStripe = Decor("Stripe", ragdoll.Body, 0, -0.6f, true);
        ragdoll.sr_shield = new SpriteRenderer[] { Decor("Shield", ragdoll.Body, 0, -0.3f, false) };
        Filler(ragdoll.Body);

        ragdoll.LeftArm = Part("LeftArm", root, ragdoll.Body, -0.15f, 0.8f, new Vector2(-0.6f, 0));
        ragdoll.LeftHand = Part("LeftHand", root, ragdoll.LeftArm, -0.75f, 0.8f, new Vector2(-0.5f, 0));
        ragdoll.RightArm = Part("RightArm", root, ragdoll.Body, 0.15f, 0.8f, new Vector2(0.6f, 0));
        ragdoll.RightHand = Part("RightHand", root, ragdoll.RightArm, 0.75f, 0.8f, new Vector2(0.5f, 0));
        ragdoll.LeftLeg = Part("LeftLeg", root, ragdoll.Body, -0.1f, -0.3f, new Vector2(0, -0.7f));
        ragdoll.LeftShin = Part("LeftShin", root, ragdoll.LeftLeg, -0.1f, -1f, new Vector2(0, -0.6f));
        ragdoll.RightLeg = Part("RightLeg", root, ragdoll.Body, 0.1f, -0.3f, new Vector2(0, -0.7f));
        ragdoll.RightShin = Part("RightShin", root, ragdoll.RightLeg, 0.1f, -1f, new Vector2(0, -0.6f));
        ragdoll.leftHandJoint = ragdoll.LeftArm.GetComponent<HingeJoint2D>();
        ragdoll.rightHandJoint = ragdoll.RightArm.GetComponent<HingeJoint2D>();
        ragdoll.leftLegJoint = ragdoll.LeftLeg.GetComponent<HingeJoint2D>();
        ragdoll.rightLegJoint = ragdoll.RightLeg.GetComponent<HingeJoint2D>();

        ragdoll.leftHandStripe = Striker(ragdoll.LeftHand, 1f, -0.25f, 0);
        ragdoll.rightHandStripe = Striker(ragdoll.RightHand, 1f, 0.25f, 0);
        ragdoll.leftLegStripe = Striker(ragdoll.LeftShin, 1.5f, 0, -0.3f);
        ragdoll.rightLegStripe = Striker(ragdoll.RightShin, 1.5f, 0, -0.3f);
        ragdoll.sr_power = new SpriteRenderer[]
        {
            Decor("Power", ragdoll.LeftHand, -0.5f, 0, false),
            Decor("Power", ragdoll.RightHand, 0.5f, 0, false),
        };
        return ragdoll;
    }

    /// <summary>
    /// A part placed at its joint (local x, y), hinged to the part it hangs on, its box reaching
    /// from the joint along the limb; the head hangs on nothing and its collider is added apart.
    /// </summary>
    static GameObject Part(string name, GameObject root, GameObject hangsOn, float x, float y, Vector2 reach, float thickness = 0.15f)
    {
        GameObject part = Obj(name, root);
        part.transform.localPosition = new Vector3(x, y, 0);
        Add<Rigidbody2D>(part).gravityScale = 0;
        Add<SpriteRenderer>(part).sprite = Sprite(name.ToLower());
        Add<RagdollPart>(part);
        if (hangsOn != null)
        {
            BoxCollider2D box = Add<BoxCollider2D>(part);
            box.size = new Vector2(reach.x == 0 ? thickness : Mathf.Abs(reach.x), reach.y == 0 ? thickness : Mathf.Abs(reach.y));
            box.offset = reach / 2;
            HingeJoint2D joint = Add<HingeJoint2D>(part);
            joint.connectedBody = hangsOn.GetComponent<Rigidbody2D>();
            joint.useLimits = true;
            joint.limits = new JointAngleLimits2D { min = -45, max = 45 };
        }
        return part;
    }

    static SpriteRenderer Striker(GameObject part, float multiplyer, float x, float y)
    {
        Add<DamageDealer>(part).damageMultiplyer = multiplyer;
        Add<HitSoundManager>(part);
        Add<RigidbodyPusher>(part);
        return Decor("Stripe", part, x, y, true);
    }

    static SpriteRenderer Decor(string name, GameObject part, float x, float y, bool enabled)
    {
        SpriteRenderer renderer = Add<SpriteRenderer>(name, part);
        renderer.transform.localPosition = new Vector3(x, y, 0);
        renderer.sprite = Sprite(part.name.ToLower() + "_" + name.ToLower());
        renderer.enabled = enabled;
        return renderer;
    }

    /// <summary>
    /// A health filler: a 10x100 sprite that fillerScript crops to the damage taken.
    /// </summary>
    static void Filler(GameObject part)
    {
        SpriteRenderer renderer = Add<SpriteRenderer>("Filler", part);
        renderer.sprite = UnityEngine.Sprite.Create(new Texture2D(10, 100), new Rect(0, 0, 10, 100), new Vector2(0.5f, 0));
        renderer.sprite.name = "filler";
        Add<fillerScript>(renderer.gameObject);
    }
}
