/*
 * Skill maps a level to a die size for DicePool rolls. ToString shows that die, and ChangeSkillVal
 * moves the level one step per call, refusing steps above 4 or below 0.
 */
using UnityEngine;

public class Skill
{
    public string SkillName{ get; set; }
    public int SkillLevel { get; set; }

    public Skill(int skillLevel, string skillName)
    {
        SkillLevel = skillLevel;
        SkillName = skillName;
    }

    override
    public string ToString()
    {
        string s = SkillName;
        s += " : d" + this.MaxDieValue();
        return s;

    }



    public int MaxDieValue(int temporarySkillModifier = 0)
    {
        // Level plus modifier is clamped, from d2 at 0 or below to d10 at 4 or above, adding two
        // faces per level; level 2 with modifier 1 gives d8.
        if (this.SkillLevel + temporarySkillModifier <= 0)
        {
            return 2;
        }
        if (this.SkillLevel + temporarySkillModifier == 1)
        {
            return 4;
        }
        if (this.SkillLevel + temporarySkillModifier == 2)
        {
            return 6;
        }
        if (this.SkillLevel + temporarySkillModifier == 3)
        {
            return 8;
        }
        if (this.SkillLevel + temporarySkillModifier >= 4)
        {
            return 10;
        }


        return 4;
    }

    public int ChangeSkillVal(int mod)
    {
        // Only the sign of mod matters. The return value reports the step actually taken, or 0
        // when the step is refused.
        if (mod > 0 && this.SkillLevel <= 3)
        {
            this.SkillLevel += 1;
            return 1;
        }
        if (mod < 0 && this.SkillLevel >= 1)
        {
            this.SkillLevel -= 1;
            return -1;
        }

        return 0;
    }
}
