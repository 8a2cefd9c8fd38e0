/// <summary>
/// The settings popup (the sound panel inside it).
/// </summary>
public class SettingsPopup : PopupPanel
{
}
