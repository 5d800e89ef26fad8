/*
 * VitUp adds one Vitality to the assigned character.
 */
using UnityEngine;

public class CharacterCreationScript : MonoBehaviour
{
    public GameObject CreatedCharacter;

    public void VitUp()
    {
        CreatedCharacter.GetComponent<Character>().Vitality += 1;
    }

}
