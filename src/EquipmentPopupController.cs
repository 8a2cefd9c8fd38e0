/// <summary>
/// The popup of one equipment slot.
/// </summary>
public class EquipmentPopupController : PopupPanel
{
}
