using Xunit;

// The tests share the engine stand-in's one scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    [Fact]
    public void SkillDieSizeFollowsLevelAndChangeStaysWithinZeroToFour()
    {
        int[] sizes = { 2, 2, 4, 6, 8, 10, 10 };
        for (int level = -1; level <= 5; level++)
        {
            Assert.Equal(sizes[level + 1], new Skill(level, "Dodge").MaxDieValue());
        }

        Skill skill = new Skill(3, "Weapon Skill");
        Assert.Equal(1, skill.ChangeSkillVal(2));
        Assert.Equal(0, skill.ChangeSkillVal(1));
        Assert.Equal(4, skill.SkillLevel);
        skill.SkillLevel = 0;
        Assert.Equal(0, skill.ChangeSkillVal(-1));
        Assert.Equal(0, skill.SkillLevel);
    }
}
