/// <summary>
/// One row of the shop's app tab.
/// </summary>
public class AppPrefabData
{
    public string m_Name;
    public int m_Value;
    public string m_StrValue;
}
