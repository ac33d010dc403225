/// <summary>
/// A hero's row of Data_Hero. xmDataReader fills it in two orders (costs first in
/// GetHeroInfoByName(type), speed first in GetHeroInfoByName(type, asset)); only the hero type is read back.
/// </summary>
public class HeroInfo
{
    public EHeroType m_HeroType;

    public HeroInfo(EHeroType heroType, string itemName, int hamburgerCost, float marshmallowCost, int unlockLevel, int star,
        float speed, float attack, float hp, float flap, float rotateSpeed, float accDecay)
    {
        m_HeroType = heroType;
    }
}
