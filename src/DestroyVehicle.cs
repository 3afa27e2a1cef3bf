/*
 * Breaks the player's vehicle apart when a collider named "Destroy" on it is hit. Start gathers
 * the "DeAttach"-tagged parts whose parent is tagged "Player", and the first qualifying collision
 * runs Destruction once. Destruction strips driving control and wheels, throws the gathered parts
 * outward with physics, spawns the explosion, reports a VEHICLE_DESTROYED game over, and freezes
 * time two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyVehicle : MonoBehaviour
{
    public GameObject explosion;
    public GameObject[] deAttachObject;
    private RCC_CarControllerV3 rcc;
    public List<GameObject> Temp = new List<GameObject>();
    private bool isDestroyed;
    Vector3 contactPoint;
    void Start()
    {
        // The tag search covers the whole scene, so the parent check is what limits Temp to parts
        // mounted directly under a Player-tagged object.
        deAttachObject = GameObject.FindGameObjectsWithTag("DeAttach");
        for (int i = 0; i < deAttachObject.Length; i++)
        {
            if (deAttachObject[i].transform.parent.CompareTag("Player"))
            {
                Temp.Add(deAttachObject[i]);
            }
        }
        
        rcc = GetComponentInParent<RCC_CarControllerV3>();
    }
    void OnCollisionEnter(Collision other)
    {
        {
            if (!isDestroyed)
                foreach (ContactPoint contact in other.contacts)
                {

                    // Only contacts on this object's own collider named "Destroy" count, and
                    // isDestroyed stops later collisions from running Destruction again.
                    if (contact.thisCollider.gameObject.name == "Destroy")
                    {

                        Destruction(other.contacts[0].point);
                        isDestroyed = true;
                        break;

                    }




                }
        }


    }
    void Destruction(Vector3 point)
    {


        rcc.canControl = false;
        rcc.enabled = false;
        // Destroy is deferred to the end of the frame, so rcc can still be used on the next line
        // to find the wheel colliders.
        Destroy(rcc);
        WheelCollider[] wheelcol = rcc.GetComponentsInChildren<WheelCollider>();
        foreach (var item in wheelcol)
        {


            Destroy(item.GetComponent<RCC_WheelCollider>());
            item.gameObject.SetActive(false);

        }


        foreach (var item in Temp)
        {

            item.AddComponent<SphereCollider>();
            item.AddComponent<Rigidbody>();
            item.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
            // Unparenting lets each part move on its own body. The constraints below keep it
            // moving in its X-Y plane and turning only around Z.
            item.transform.parent = null;
            item.GetComponent<Rigidbody>().AddExplosionForce(10, transform.position, 20, 3.0f, ForceMode.Impulse);
            item.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            Destroy(item, 3.0f);

        }
        Instantiate(explosion, transform.position, Quaternion.identity);
        GameManager.instance.GameOver(GameOverCondition.VEHICLE_DESTROYED);
        StartCoroutine(wait());





    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(2f);
        Time.timeScale = 0;
    }
}
