/*
 * Builds the Equipment scene under an inactive root and activates it as the last step, so every
 * field assigned here is in place before the components wake. The shared part is added first
 * because later steps read from it: the slot controller takes the shop popup that StickmanPart
 * created. Item sprite arrays come from the item xml, one blank sprite per item of a type, named
 * by its id. The doll and the slot controller each get their own freshly built arrays, so they
 * hold distinct sprite objects with matching names.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// The equipment screen on the shared part: the six stats, the doll in the avatar frame, the
    /// five slot buttons with their popups, the play button and the camera that takes the avatar.
    /// </summary>
    public static void BuildEquipment()
    {
        GameObject root = Root("Equipment");
        // Must come before the Slots block, which reads main.shopPopup set here.
        EquipmentScene main = StickmanPart<EquipmentScene>(root);

        // A plain grouping object; the six views become its children in this order.
        GameObject stats = Obj("Stats", root);
        main.attackView = StatView("Attack", stats);
        main.defenceView = StatView("Defence", stats);
        main.rageView = StatView("Rage", stats);
        main.healthView = StatView("Health", stats);
        main.speedView = StatView("Speed", stats);
        main.blockView = StatView("Block", stats);

        main.avatarFrame = Add<RectTransform>("AvatarFrame", root);
        // At (640, 360) and 200x300 the frame is centred on a 1280x720 screen under the camera set
        // up below.
        main.avatarFrame.sizeDelta = new Vector2(200, 300);
        main.avatarFrame.position = new Vector3(640, 360, 0);
        // The doll is a child of the frame so it moves with it.
        DollViewController doll = main.dollView = Add<DollViewController>("Doll", main.avatarFrame);
        doll.helmetImage = Image("Helmet", doll);
        doll.leftWeaponImage = Image("LeftWeapon", doll);
        doll.rightWeaponImage = Image("RightWeapon", doll);
        doll.shieldImage = Image("Shield", doll);
        doll.clothImage = Image("Cloth", doll);
        doll.bootsImage = Image("Boots", doll);
        // Each call creates new sprites, so these arrays are not the same objects as the slots'
        // icon arrays below.
        doll.allWeapons = ItemSprites(ItemType.Weapon);
        doll.allHelmets = ItemSprites(ItemType.Helmet);
        doll.allShields = ItemSprites(ItemType.Shield);
        doll.allBoots = ItemSprites(ItemType.Boots);
        doll.allBodyCloth = ItemSprites(ItemType.Chestguard);

        EquipmentButtonsController slots = main.buttonsController = Add<EquipmentButtonsController>("Slots", root);
        slots.leftHandButton = SlotButton("LeftHand", slots);
        slots.rightHandButton = SlotButton("RightHand", slots);
        slots.headButton = SlotButton("Head", slots);
        slots.bodyButton = SlotButton("Body", slots);
        slots.legsButton = SlotButton("Legs", slots);
        slots.leftHandEmptyBack = Sprite("empty_left_hand");
        slots.rightHandEmptyBack = Sprite("empty_right_hand");
        slots.headEmptyBack = Sprite("empty_head");
        slots.chestEmptyBack = Sprite("empty_chest");
        slots.bootsEmptyBack = Sprite("empty_boots");
        slots.bronzeBack = Sprite("back_bronze");
        slots.silverBack = Sprite("back_silver");
        slots.goldenBack = Sprite("back_gold");
        slots.weaponIcons = ItemSprites(ItemType.Weapon);
        slots.helmetIcons = ItemSprites(ItemType.Helmet);
        slots.shieldIcons = ItemSprites(ItemType.Shield);
        slots.bodyClothIcons = ItemSprites(ItemType.Chestguard);
        slots.bootsIcons = ItemSprites(ItemType.Boots);
        // Each popup starts inactive and sits under Slots.
        slots.leftHandPopup = Popup<EquipmentPopupController>("LeftHandPopup", slots);
        slots.rightHandPopup = Popup<EquipmentPopupController>("RightHandPopup", slots);
        slots.headPopup = Popup<EquipmentPopupController>("HeadPopup", slots);
        slots.bodyPopup = Popup<EquipmentPopupController>("BodyPopup", slots);
        slots.legsPopup = Popup<EquipmentPopupController>("LegsPopup", slots);
        slots.shopPopup = main.shopPopup;

        // Clicking Play calls the main component's playLastPassedLevel.
        Button("Play", root.transform, main.playLastPassedLevel);

        // The UI is drawn through this camera one world unit a pixel, so the frame's corners are
        // its screen pixels.
        Camera camera = Add<Camera>("Camera", root);
        camera.tag = "MainCamera";
        // For a 1280x720 screen the size is 360 and the camera sits at (640, 360), so the view
        // spans world x 0..1280 and y 0..720.
        camera.orthographicSize = Screen.height / 2f;
        camera.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, -10);

        // Activation comes last so components wake with all fields set.
        root.SetActive(true);
    }

    static SingleParameterView StatView(string name, GameObject parent)
    {
        SingleParameterView view = Add<SingleParameterView>(name, parent);
        view.valueText = Label("Value", view);
        view.changeText = Label("Change", view);
        return view;
    }

    /// <summary>
    /// Blank sprites named after the item ids of one type in xml/Items.
    /// </summary>
    static Sprite[] ItemSprites(ItemType type)
    {
        // One-element type filter; an empty result gives an empty sprite array.
        return System.Array.ConvertAll(AllXmlParameters.itemsInfo.GetAllItems(new ItemType[] { type }), item => Sprite(item.id));
    }

    static EquipmentIconButton SlotButton(string name, Component parent)
    {
        // The Icon child image is created but not stored; the EquipmentIconButton shares the
        // button's object.
        Button button = Button(name, parent);
        Image("Icon", button);
        return button.gameObject.AddComponent<EquipmentIconButton>();
    }
}
