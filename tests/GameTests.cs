/*
 * Plays the game through Program.Run by feeding it command lines, then checks the printed frames
 * and the objects left in the scene. Each Play starts again from the main menu, because Run begins
 * with LoadScene(0), which clears every object, so one test can chain several plays. The scene is
 * a static list that outlives Run, so Find can still read components after a play ends. Some tests
 * call the game's classes directly to pin down their arithmetic.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the engine stand-in's one scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Runs the start on typed commands, from the main menu, and returns what it printed; the scene stays for lookups.
    static string Play(params string[] lines)
    {
        StringWriter output = new StringWriter();
        Program.Run(new StringReader(string.Join("\n", lines)), output);
        return output.ToString();
    }

    static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    [Fact]
    public void NewGameLoadsTheBattle()
    {
        Play("press NewGame");
        Assert.Null(GameObject.Find("MainMenu"));
        Assert.Equal(25, GameObject.FindGameObjectsWithTag("Tile").Length);
        Assert.NotNull(Find<Enemy>("Ghoul"));
    }

    [Fact]
    public void SettingsOpensAndClosesThePanel()
    {
        Assert.Contains("SettingsPanel: Settings", Play("press Settings"));
        // The first press shows the panel and the second hides it again, and Find skips an
        // inactive object.
        Play("press Settings", "press Settings");
        Assert.Null(GameObject.Find("SettingsPanel"));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        // Quit stops the run before "press NewGame" is read, so the menu stays loaded.
        Play("press Quit", "press NewGame");
        Assert.NotNull(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void ClickSelectsTheActiveCharacterAndTheTarget()
    {
        Play("press NewGame", "click Hero", "click Ghoul");
        Assert.Same(GameObject.Find("Hero"), Find<GeneralUI>("UI").ActiveCharacter);
        Assert.Same(GameObject.Find("Ghoul"), Find<GeneralUI>("UI").TargetCharacter);
    }

    [Fact]
    public void StatPanelsShowTheActiveCharacterAndTheTarget()
    {
        Play("press NewGame", "click Archer", "click Ghoul");
        Assert.Equal(Find<Character>("Archer").UIString(), Find<Text>("UIStatText").text);
        Assert.Contains("Bow Damage 1d6+3 ranged", Find<Text>("UIStatText").text);
        Assert.Contains("Claws Damage 1d6+3 melee", Find<Text>("TargetStatText").text);
    }

    [Fact]
    public void TilesShowRangeAndMoveAroundTheActiveCharacter()
    {
        // Rows go from z = 4 down to 0. The Archer and the Ghoul sit at the ends of the top row,
        // and the Hero and the Rock open the bottom row; '+' and '*' mark tiles showing their move
        // and range materials.
        Assert.EndsWith("A...G\n++...\n+++..\n**++.\nHR++.\n", Play("press NewGame", "click Hero"));
    }

    [Fact]
    public void AttackOnTheRockTakesTheShownDamage()
    {
        Play("press NewGame", "click Hero", "click Rock", "type 2", "press Attack");
        int damage = int.Parse(Regex.Match(Find<Text>("AttackUI").text, @"Damage : .*Total : (\d+)$").Groups[1].Value);
        Assert.InRange(damage, 4, 9);
        Assert.Equal(12 - damage, Find<WorldObject>("Rock").Health);
        Assert.Equal("1, Total : -9", Find<Text>("DefenseUI").text);
        // The Hero's 6 dice, less the 2 typed.
        Assert.Equal(4, Find<Character>("Hero").TotalDice);
    }

    [Fact]
    public void MovePutsTheCharacterOnAFreeTileInRange()
    {
        Play("press NewGame", "click Hero", "click 1,1", "press Move");
        Character hero = Find<Character>("Hero");
        Assert.Same(GameObject.Find("1,1"), hero.Occupies);
        Assert.True(Find<TileCode>("1,1").occupied);
        Assert.False(Find<TileCode>("0,0").occupied);
        Assert.Equal(2, hero.move);
        // Tile 1,1 lies at (1,0,1), and Place stands each piece one unit above its tile.
        Assert.Equal(new Vector3(1, 1, 1), hero.transform.position);
    }

    [Fact]
    public void EndTurnLetsTheGhoulActThenRefreshesThePlayers()
    {
        Play("press NewGame", "click Hero", "click 0,1", "press Move", "click Rock", "type 2", "press Attack", "press EndTurn");
        Character hero = Find<Character>("Hero");
        Assert.Equal(4, hero.move);
        Assert.Equal(6, hero.TotalDice);
        Assert.Equal(40, hero.Sanity);
        Assert.Equal(40, Find<Character>("Archer").Sanity);
        Assert.Equal(40, Find<Character>("Archer").Health);
        Assert.True(Vector3.Distance(Find<Enemy>("Ghoul").Occupies.transform.position, GameObject.Find("0,4").transform.position) < 3);
        Assert.False(Find<TileCode>("4,4").occupied);

        // A new Play rebuilds the battle, so this part starts from the original pieces and stats.
        Play("press NewGame", "click Hero", "click 3,3", "press Move", "press EndTurn");
        Assert.Equal(38, Find<Character>("Hero").Sanity);
    }

    [Fact]
    public void DefeatRemovesTheObjectAndFreesItsTile()
    {
        // The attack test accepts 4 to 9 damage per 2-dice attack, so three attacks spend the
        // Hero's 6 dice and take at least 12, all of the Rock's health.
        Play("press NewGame", "click Hero", "click Rock", "type 2", "press Attack", "type 2", "press Attack", "type 2", "press Attack");
        Assert.Null(GameObject.Find("Rock"));
        Assert.False(Find<TileCode>("1,0").occupied);

        WorldObject hero = Find<WorldObject>("Hero");
        // With Destructable off, the Hero stays in the scene even at 0 health.
        hero.Destructable = false;
        hero.Health = 0;
        hero.TakeDamage(3, false);
        Assert.NotNull(GameObject.Find("Hero"));

        // 40 is the Archer's full health, as the end-turn test reads it.
        Find<Character>("Archer").TakeDamage(40);
        Assert.Null(GameObject.Find("Archer"));
        Assert.False(Find<TileCode>("0,4").occupied);
    }

    [Fact]
    public void ToMainMenuLoadsTheMenu()
    {
        Play("press NewGame", "press ToMainMenu");
        Assert.NotNull(GameObject.Find("MainMenu"));
        Assert.Null(GameObject.Find("UI"));
    }

    [Fact]
    public void VitUpRaisesTheHerosVitality()
    {
        Assert.Contains("Vitality : 3", Play("press NewGame", "click Hero", "press VitUp"));
        Assert.Equal(3, Find<Character>("Hero").Vitality);
    }

    [Fact]
    public void AttackIsRefusedOutOfRangeOrWithTooManyDice()
    {
        // Three refusals: the Ghoul is beyond the Sword's reach, 7 dice exceed the Hero's 6, and
        // the Archer, moved to 0,1, stands too close to the Rock for the Bow.
        string output = Play("press NewGame", "click Hero", "click Ghoul", "type 1", "press Attack", "click Rock", "type 7", "press Attack",
            "click Archer", "click 0,1", "press Move", "click Rock", "type 1", "press Attack");
        Assert.Contains("AttackUI: target is to far to use Sword", output);
        Assert.Contains("AttackUI: you do not have enough dice to perform that action", output);
        Assert.Contains("AttackUI: target is too close to useBow", output);
        Assert.Equal(6, Find<Character>("Hero").TotalDice);
        Assert.Equal(12, Find<WorldObject>("Rock").Health);
    }

    [Fact]
    public void MoveIsRefusedOntoAnOccupiedTileOrBeyondTheMove()
    {
        // 1,0 holds the Rock and 4,2 is refused as beyond the move, so the Hero stays on 0,0 with
        // all 4 move left.
        Play("press NewGame", "click Hero", "click 1,0", "press Move", "click 4,2", "press Move");
        Assert.Same(GameObject.Find("0,0"), Find<Character>("Hero").Occupies);
        Assert.Equal(4, Find<Character>("Hero").move);
    }

    [Fact]
    public void GhoulCountersADodgedMeleeAttack()
    {
        // From 3,3 the Hero stands next to the Ghoul on 4,4; the test expects the 0-dice attack to
        // be dodged and the counter to take the Hero from 40 to 36 health.
        Play("press NewGame", "click Hero", "click 3,3", "press Move", "click Ghoul", "type 0", "press Attack");
        Assert.Equal(36, Find<Character>("Hero").Health);
    }

    [Fact]
    public void DicePoolAddsItsBonusAndRollsAgainOnExplodingFaces()
    {
        DicePool flat = new DicePool(2, 3, 1, false, new List<int>() { 0 });
        Assert.Equal(5, flat.Roll());
        Assert.Equal(5, flat.value);

        DicePool exploding = new DicePool(40, 0, 2, true, new List<int>() { 0 });
        exploding.Roll();
        Assert.Equal(40, exploding.Results.Count(result => result == 1));
        Assert.Equal(1, exploding.Results.Last());
        Assert.Equal(exploding.Results.Sum(), exploding.value);

        DicePool still = new DicePool(40, 0, 2, false, new List<int>() { 0 });
        still.Roll();
        Assert.Equal(40, still.Results.Count);
    }

    [Fact]
    public void SkillDieSizeFollowsLevelAndChangeStaysWithinZeroToFour()
    {
        // Expected sizes for levels -1 to 5: level -1 gives 2 like level 0, and level 5 gives 10
        // like level 4.
        int[] sizes = { 2, 2, 4, 6, 8, 10, 10 };
        for (int level = -1; level <= 5; level++)
        {
            Assert.Equal(sizes[level + 1], new Skill(level, "Dodge").MaxDieValue());
        }

        Skill skill = new Skill(3, "Weapon Skill");
        // The test expects the part of the change that fits within 0 to 4: from 3, asking for +2
        // moves the level only 1, to 4.
        Assert.Equal(1, skill.ChangeSkillVal(2));
        Assert.Equal(0, skill.ChangeSkillVal(1));
        Assert.Equal(4, skill.SkillLevel);
        skill.SkillLevel = 0;
        Assert.Equal(0, skill.ChangeSkillVal(-1));
        Assert.Equal(0, skill.SkillLevel);
    }

    [Fact]
    public void DamageReductionLeavesAtLeastOneUnlessIgnored()
    {
        Play("press NewGame");
        WorldObject rock = Find<WorldObject>("Rock");
        rock.DamageReduction = 5;
        // Reduction 5 still lets at least 1 through: 3 takes 1 (12 to 11), 7 takes 2 (to 9), and
        // with reduction ignored 3 takes 3 (to 6).
        rock.TakeDamage(3, false);
        Assert.Equal(11, rock.Health);
        rock.TakeDamage(7, false);
        Assert.Equal(9, rock.Health);
        rock.TakeDamage(3, true);
        Assert.Equal(6, rock.Health);
    }
}
