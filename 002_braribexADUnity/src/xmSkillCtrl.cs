using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// There are nomal skills include defence & pick diamond.
/// </summary>

public class SkillObj
{
	public ItemSkillType m_skillType;
	public float dualTime;
}

public class xmSkillCtrl :MonoBehaviour
{
	public Dictionary<ItemSkillType, SkillObj> m_skillList;
}
