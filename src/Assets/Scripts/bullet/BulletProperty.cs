/*
 * Drives a projectile that moves straight forward each physics step, 5 units at a time or 2 for AI
 * bullets, and expires after 0.5 s, or 2 s for AI bullets. It triggers against a unit, tower or
 * base of another team, a wall or an untagged collider. On such a contact it spawns an explosion
 * and removes itself. The receiver's own trigger code, such as BaseProperty's, reads damage, team
 * and sender to apply the hit.
 */
using UnityEngine;

[System.Serializable]
public class BulletProperty : MonoBehaviour
{
    public int damage;
    public string tankname;
    public string team;
    public GameObject playerTank;
    public GameObject boom;
    public bool is_network;
    public bool is_player;
    public bool is_AI;
    public bool is_rotateShoot;
    public NetworkPlayer sender;
    public virtual void Start()
    {
        // Rotate shots render at once and others after 0.1 s; ShowBullet only ever turns the
        // renderer on.
        if (is_rotateShoot) {
            Invoke("ShowBullet",0);
        } else {
            Invoke("ShowBullet",0.1f);
        }
        if (!is_AI) {
            Invoke("TimeOutDestroy",0.5f);
        } else {
            Invoke("TimeOutDestroy",2);
        }
    }
    public virtual void FixedUpdate()
    {
        if (is_AI) {
            transform.Translate(Vector3.forward*2);
        } else transform.Translate(Vector3.forward*5);
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player") {
            // Unit teams are read from transform.root because the collider can sit on a child. A
            // tower's team is read from the collider's parent and a base's from the collider
            // itself. Hits on the same team pass through.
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
        if (other.tag == "BigAITankReal") {
            if (other.transform.root.GetComponent<AIBigTankProperty_RealTank>().team != team) {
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
    public virtual void TimeOutDestroy()
    {
        Object.Destroy(gameObject);
    }
    /// <summary>
    /// Leaves an explosion at the hit point; TimeOutDestroy removes the bullet without one.
    /// </summary>
    public virtual void DestroyBullet()
    {
        Object.Instantiate(boom, transform.position, transform.rotation);
        Object.Destroy(gameObject);
    }
    public virtual void ShowBullet()
    {
        renderer.enabled = true;
    }
}
