/*
 * Power-up pickup: when a collider with CharacterControl enters its trigger, it calls EatMagnet
 * and destroys itself.
 */
using UnityEngine;

public class PropMagnet : MonoBehaviour
{

    void Start()
    {
    }


    void OnTriggerEnter(Collider other)
    {
        CharacterControl character = other.gameObject.GetComponent<CharacterControl>();
        if (character != null)
        {
            character.EatMagnet();
            Destroy(this.gameObject);
        }
    }

}
