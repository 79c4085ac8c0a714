/*
 * Hourglass pickup: when a collider with CharacterControl enters its trigger, it calls
 * EatTimeFunnel and destroys itself.
 */
using UnityEngine;

public class PropTime : MonoBehaviour
{

    void Start()
    {
    }


    void OnTriggerEnter(Collider other)
    {
        CharacterControl character = other.gameObject.GetComponent<CharacterControl>();
        if (character != null)
        {
            character.EatTimeFunnel();
            Destroy(this.gameObject);
        }
    }

}
