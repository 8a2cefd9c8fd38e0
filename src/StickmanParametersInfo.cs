using System.Xml;

/// <summary>
/// One enemy of a level (an element under the level's "items"): its fighter parameters, with the
/// attribute names of xml/StickmanProgress.
/// </summary>
public class StickmanParametersInfo : XmlInfo
{
    public RagdollParameters parameters { get; private set; }

    public override void Parse(XmlNode xml)
    {
        base.Parse(xml);
        XmlAttributeCollection att = xml.Attributes;
        parameters = new RagdollParameters(
            ParseInt(att.GetNamedItem(BaseParametersInfo.attackKey)),
            ParseInt(att.GetNamedItem(BaseParametersInfo.defenceKey)),
            ParseInt(att.GetNamedItem(BaseParametersInfo.maxHealthKey)),
            ParseInt(att.GetNamedItem(BaseParametersInfo.rageKey)),
            ParseInt(att.GetNamedItem(BaseParametersInfo.blockKey)),
            ParseInt(att.GetNamedItem(BaseParametersInfo.maxSpeedKey)));
    }
}
