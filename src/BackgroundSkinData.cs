/// <summary>
/// A background skin: m_ObjectName names the child of Earth that shows it.
/// </summary>
public class BackgroundSkinData : SkinData
{
	public string m_ObjectName;
}
