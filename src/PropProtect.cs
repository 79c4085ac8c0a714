/*
 * Shield pickup: when a collider with CharacterControl enters its trigger, it calls EatProtection
 * and destroys itself. Other colliders are ignored.
 */
using UnityEngine;

public class PropProtect : MonoBehaviour
{

    void Start()
    {
    }


    void OnTriggerEnter(Collider other)
    {
        CharacterControl character = other.gameObject.GetComponent<CharacterControl>();
        if (character != null)
        {
            character.EatProtection();
            Destroy(this.gameObject);
        }
    }

}
