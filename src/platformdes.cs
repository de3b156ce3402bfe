/*
 * Breaks a platform when the player enters its trigger: a Friend platform always breaks, while an
 * Enemy platform breaks only when Players.isTurbo is 1.
 */
using UnityEngine;

public class platformdes : MonoBehaviour
{
    public GameObject Me;
    public GameObject DestroyParticle;
    private bool enemy;
    
    void Start ()
    {
     // The tag is read once; any tag other than Enemy leaves enemy false, so the platform acts as
     // a friend.
     if (gameObject.tag == "Friend")
        {
            enemy = false;
        }
     else if (gameObject.tag == "Enemy")
        {
            enemy = true;
        }
    }

    private void OnTriggerEnter(Collider C) // TRIGGER CARPMA ALANI
    {
        if(C.gameObject.tag == "Player") // EĞER ÇARPAN OBJE ROCKET İSE 
        {
            if (!enemy)
            {
                // Destroys Me and spawns DestroyParticle at this object's position.
                Destroy(Me);
                Instantiate(DestroyParticle, new Vector3(transform.position.x, transform.position.y, transform.position.z), 
                DestroyParticle.transform.rotation);
            }else if (enemy && Players.isTurbo == 1)
            {
                Destroy(Me);
                Instantiate(DestroyParticle, new Vector3(transform.position.x, transform.position.y, transform.position.z),
                DestroyParticle.transform.rotation);
            }
          

        }
    }
}
