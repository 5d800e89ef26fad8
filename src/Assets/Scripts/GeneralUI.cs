/*
 * GeneralUI handles clicks and buttons for the scene. Select routes a clicked object into the
 * active or target slot, and Attack and Move act from the active character on the target. EndTurn
 * runs enemy turns and then refreshes players and terrain. Every frame, Update redraws both stat
 * panels and colours tiles by their distance from the active character.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GeneralUI : MonoBehaviour
{
    public GameObject ActiveCharacter;
    public GameObject TargetCharacter;
    public GameObject UIStatText;
    public GameObject TargetStatText;
    public GameObject AttackUI;
    public GameObject DefenseUI;
    public GameObject ChosenAction;
    public GameObject numberOfDice;

    public void Select(GameObject Input)
    {
        Debug.Log(Input.tag);
        // Player objects become the actor. Enemies, terrain and tiles all share the target slot,
        // so clicking a tile replaces a selected enemy.
        if (Input.tag == "Player")
        {
            ActiveCharacter = Input;

            
        }
        if (Input.tag == "Enemy" || Input.tag == "Terrain")
        {
            TargetCharacter = Input;
        }
        if (Input.tag == "Tile")
        {
            TargetCharacter = Input;

        }

    }

    public void Attack()
    {
        // Rolling here gives a total even when PerformDodge returns an unrolled pool; for
        // characters it replaces their first roll.
        DicePool defRoll = TargetCharacter.GetComponent<WorldObject>().PerformDodge();
        defRoll.Roll();
        // Convert.ToInt32 throws on an empty or non-numeric entry before any dice are spent.
        string result = ActiveCharacter.GetComponent<Character>().attack(TargetCharacter, System.Convert.ToInt32(numberOfDice.GetComponent<Text>().text), defRoll);
        numberOfDice.GetComponent<Text>().text = "";
        AttackUI.GetComponent<Text>().text = result;
        DefenseUI.GetComponent<Text>().text = defRoll.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Exceptions are swallowed so that frames with no selection, or a destroyed one, skip the
        // redraw.
        try
        {
            this.UIStatText.GetComponent<Text>().text = ActiveCharacter.GetComponent<WorldObject>().UIString();
            TargetStatText.GetComponent<Text>().text = TargetCharacter.GetComponent<WorldObject>().UIString();
        }
        catch
        {

        }

        try
        {

            GameObject[] Tiles = GameObject.FindGameObjectsWithTag("Tile");
            foreach (GameObject Tile in Tiles)
            {

                // Vector3.up matches the height at which characters stand. Rounded range 1 or less
                // shows reach, and less than the movement left shows tiles in move range; e.g.
                // with 4 movement, a tile 3 away is highlighted and one 4 away is not.
                int range = System.Convert.ToInt32(Vector3.Distance(ActiveCharacter.transform.position, (Tile.transform.position + Vector3.up)));
                if (range <= 1)
                {

                    Tile.GetComponent<TileCode>().HighLight(false);

                }
                else if (range < ActiveCharacter.GetComponent<Character>().move)
                {

                    Tile.GetComponent<TileCode>().HighLight(true);


                }
                else
                {
                    Tile.GetComponent<TileCode>().ResetColour();
                }
            }
        }
        catch
        {

        }
        

    }

    public void Move()
    {
        // Only free tiles are passed on, and MoveChar still checks the movement cost.
        if (TargetCharacter.tag == "Tile" && !TargetCharacter.GetComponent<TileCode>().occupied)
        {
            ActiveCharacter.GetComponent<Character>().MoveChar(TargetCharacter);
        }
    }

    public void EndTurn()
    {

        GameObject[] Players = GameObject.FindGameObjectsWithTag("Player");
        GameObject[] Enemys = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject[] Terrain = GameObject.FindGameObjectsWithTag("Terrain");

        // Each enemy refreshes itself inside MakeTurn; players and terrain are refreshed only
        // after every enemy has acted.
        foreach (GameObject Enemy in Enemys)
        {
            Enemy.GetComponent<Enemy>().MakeTurn(Players);
        }

        foreach (GameObject Player in Players)
        {
            Player.GetComponent<WorldObject>().EndTurn();
        }
        foreach (GameObject TerrainObject in Terrain)
        {
            TerrainObject.GetComponent<WorldObject>().EndTurn();
        }
    }

    public void ToMainMenu()
    {
        // Loads build scene index 0.
        SceneManager.LoadScene(0);
    }

}
