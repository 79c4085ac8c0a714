/*
 * Rocket pickup: when a collider with CharacterControl enters its trigger, it calls EatRocket and
 * destroys itself.
 */
using UnityEngine;

public class PropRocket : MonoBehaviour
{

    void Start()
    {
    }


    void OnTriggerEnter(Collider other)
    {
        CharacterControl character = other.gameObject.GetComponent<CharacterControl>();
        if (character != null)
        {
            character.EatRocket();
            Destroy(this.gameObject);
        }
    }


}
