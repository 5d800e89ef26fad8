using UnityEngine;

public class CharacterCreationScript : MonoBehaviour
{
    public void VitUp()
    {

    }

}
