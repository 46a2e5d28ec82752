/*
 * Grenade that explodes on contact with an enemy unit, tower or base, a wall or an untagged
 * collider, or after 5 s without any contact. In both cases its box trigger grows to 20 by 20 by 5
 * and the object lives one more second, so it can overlap more colliders during that time.
 */
using UnityEngine;

[System.Serializable]
public class GrenadeProperty : MonoBehaviour
{
    public int damage;
    public string tankname;
    public string team;
    public GameObject playerTank;
    public GameObject boom;
    public bool is_network;
    public bool is_player;
    public bool is_boom;
    public NetworkPlayer sender;
    public virtual void Start()
    {
        Invoke("DestroyBulletNotCollision",5);
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player") {
            if (other.transform.root.GetComponent<PlayerProperty>().playerteam != team) {
                DestroyBullet();
            }
        }
        if (other.tag == "AITank") {
            if (other.transform.root.GetComponent<AITankProperty>().team != team) {
                DestroyBullet();
            }
        }
        if (other.tag == "BigAITank") {
            if (other.transform.root.GetComponent<AIBigTankProperty>().team != team) {
                DestroyBullet();
            }
        }
        if (other.tag == "Pao") {
            if (other.transform.parent.GetComponent<PaoProperty>().team != team) {
                DestroyBullet();
            }
        }
        if (other.tag == "Base") {
            if (other.GetComponent<BaseProperty>().team != team) {
                DestroyBullet();
            }
        }
        if (other.tag == "Wall") {
            DestroyBullet();
        }
        if (other.tag == "Untagged") {
            DestroyBullet();
        }
    }
    public virtual void DestroyBullet()
    {
        // is_boom makes the contact explosion happen once. The enlarged trigger keeps touching
        // colliders, and without the flag each one would spawn another boom.
        if (is_boom)
            return;
        is_boom = true;
        Object.Instantiate(boom, transform.position, transform.rotation);
        gameObject.GetComponent<BoxCollider>().size = new Vector3(20,20,5);
        Object.Destroy(gameObject,1);
    }
    public virtual void DestroyBulletNotCollision()
    {
        // The timeout path enlarges the trigger too, but it spawns no explosion and leaves is_boom
        // unset.
        gameObject.GetComponent<BoxCollider>().size = new Vector3(20,20,5);
        Object.Destroy(gameObject,1);
    }
}
