/*
 * Defensive tower that targets enemy units entering its trigger. The server keeps a queue of
 * targets in tanks, with enemy as the front entry. It turns paoup and turretpoint toward that
 * entry and fires at most every 2 s. Target changes reach clients through SetPaoEnemy or
 * ClearPaoEnemy, and each shot through RpcPaoOpenFire, which spawns a matching bullet. Clients
 * only aim at the enemy they were given and reset their aim once it is cleared.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class PaoProperty : MonoBehaviour
{
    public string team;
    public int maxhp;
    public int hp;
    public int atk;
    /// <summary>
    /// STANDBY keeps its default of 0 and FIRE is 1, so a new tower starts in standby.
    /// </summary>
    public int STATE;
    public int STANDBY;
    public int FIRE;
    public GameObject paoup;
    public GameObject turretpoint;
    public GameObject firepoint;
    public GameObject enemy;
    /// <summary>
    /// Holds targets in arrival order. Entries become null when their unit is destroyed; CheckArr
    /// and Fire drop them.
    /// </summary>
    public ArrayList tanks;
    public GameObject bullet;
    public GameObject boom;
    /// <summary>
    /// time holds the last shot time; time1 holds the Start time, used to ignore triggers during
    /// the first 3 s.
    /// </summary>
    public float time;
    public float time1;
    /// <summary>
    /// Starts true, so a client resets its aim once at the start and once each time it loses an
    /// enemy.
    /// </summary>
    public bool is_notEnemy;
    public bool is_Local;
    public PaoProperty()
    {
        this.maxhp = 3000;
        this.hp = 3000;
        this.atk = 40;
        this.FIRE = 1;
        this.tanks = new ArrayList();
        this.is_notEnemy = true;
    }
    public virtual void Start()
    {
        // Local towers scale with level. hp comes from PaoLevelHp, and above level 1 atk gains 2
        // per level, so level 5 gives 40 + 10 = 50.
        if (is_Local) {
            maxhp = PaoLevelHp();
            if (LocalSceneLevel_Information.lvNum != 1) {
                atk += LocalSceneLevel_Information.lvNum*2;
            }
        }
        hp = maxhp;
        time1 = Time.time;
    }
    public virtual void Update()
    {
        if (Network.isServer) {
            int state = STATE;
            // Standby does nothing; only a trigger entry switches the tower to FIRE.
            if (state == STANDBY) {
                this.Standby();
            } else if (state == FIRE) {
                this.Fire();
            }
        }
        if (Network.isClient) {
            if (enemy != null) {
                Vector3 paoupAngles = paoup.transform.eulerAngles;
                // Only yaw is taken for paoup and only pitch for turretpoint, so each part keeps
                // its other angles.
                paoupAngles.y = Quaternion.LookRotation(enemy.transform.position - paoup.transform.position).eulerAngles.y;
                paoup.transform.eulerAngles = paoupAngles;
                Vector3 turretAngles = turretpoint.transform.eulerAngles;
                turretAngles.x = Quaternion.LookRotation(enemy.transform.position - turretpoint.transform.position).eulerAngles.x;
                turretpoint.transform.eulerAngles = turretAngles;
                is_notEnemy = true;
                return;
            }
            if (is_notEnemy) {
                is_notEnemy = false;
                paoup.transform.localEulerAngles = Vector3.zero;
                turretpoint.transform.localEulerAngles = Vector3.zero;
            }
        }
    }
    public virtual void Standby()
    {
    }
    public virtual void Fire()
    {
        if (tanks.Count != 0) {
            if (enemy != null) {
                Vector3 paoupAngles = paoup.transform.eulerAngles;
                paoupAngles.y = Quaternion.LookRotation(enemy.transform.position - paoup.transform.position).eulerAngles.y;
                paoup.transform.eulerAngles = paoupAngles;
                Vector3 turretAngles = turretpoint.transform.eulerAngles;
                turretAngles.x = Quaternion.LookRotation(enemy.transform.position - turretpoint.transform.position).eulerAngles.x;
                turretpoint.transform.eulerAngles = turretAngles;
                // Before each shot, null targets are dropped and RayCheck may rotate the queue;
                // OpenFire then shoots along the barrel.
                if (Time.time - time > 2f) {
                    time = Time.time;
                    CheckArr();
                    RayCheck();
                    OpenFire();
                }
            } else {
                // The front target has been destroyed, so it is dropped and the next entry, if
                // any, becomes the enemy.
                tanks.RemoveAt(0);
                if (tanks.Count != 0) {
                    enemy = ((GameObject)(tanks[0]));
                    if (enemy != null) {
                        networkView.RPC("SetPaoEnemy",RPCMode.Others,new object[]{enemy.networkView.viewID});
                    }
                }
            }
        } else {
            // No targets remain, so the tower returns to its rest pose and goes back to standby.
            paoup.transform.localEulerAngles = Vector3.zero;
            turretpoint.transform.localEulerAngles = Vector3.zero;
            STATE = STANDBY;
        }
    }
    public virtual void OpenFire()
    {
        GameObject bulletClone = null;
        bulletClone = (GameObject)(Object.Instantiate(bullet, firepoint.transform.position, firepoint.transform.rotation));
        // The bullet carries atk as damage and the tower's team, so units on the same team let it
        // pass through.
        bulletClone.GetComponent<BulletProperty>().damage = atk;
        bulletClone.GetComponent<BulletProperty>().tankname = "defensive tower";
        bulletClone.GetComponent<BulletProperty>().team = team;
        bulletClone.GetComponent<BulletProperty>().is_network = true;
        bulletClone.GetComponent<BulletProperty>().is_AI = true;
        networkView.RPC("RpcPaoOpenFire",RPCMode.Others);
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        // Ignores triggers during the first 3 s after Start.
        if (Time.time - time1 > 3) {
            if (Network.isServer) {
                if (other.tag == "Player") {
                    if (other.transform.root.GetComponent<PlayerProperty>().playerteam != team) {
                        // Every enemy that enters is appended, but enemy is always reset to the
                        // front entry, so a newcomer only becomes the target when the queue was
                        // empty.
                        tanks.Add(other.gameObject);
                        enemy = ((GameObject)(tanks[0]));
                        if (enemy != null) {
                            networkView.RPC("SetPaoEnemy",RPCMode.Others,new object[]{enemy.networkView.viewID});
                        }
                        STATE = FIRE;
                    }
                } else if (other.tag == "AITank") {
                    if (other.transform.root.GetComponent<AITankProperty>().team != team) {
                        tanks.Add(other.gameObject);
                        enemy = ((GameObject)(tanks[0]));
                        if (enemy != null) {
                            networkView.RPC("SetPaoEnemy",RPCMode.Others,new object[]{enemy.networkView.viewID});
                        }
                        STATE = FIRE;
                    }
                } else if (other.tag == "BigAITank") {
                    if (other.transform.root.GetComponent<AIBigTankProperty>().team != team) {
                        tanks.Add(other.gameObject);
                        enemy = ((GameObject)(tanks[0]));
                        if (enemy != null) {
                            networkView.RPC("SetPaoEnemy",RPCMode.Others,new object[]{enemy.networkView.viewID});
                        }
                        STATE = FIRE;
                    }
                }
            }
        }
    }
    public virtual void OnTriggerExit(Collider other)
    {
        if (Network.isServer) {
            if (other.tag == "Player" || other.tag == "AITank" || other.tag == "BigAITank") {
                // Removes the unit that left. If it was the front entry, the next entry becomes
                // the enemy; if the queue is now empty, the enemy is cleared on every peer.
                for (int counter = 0; counter < tanks.Count; counter++) {
                    if (other.gameObject == (GameObject)tanks[counter]) {
                        tanks.RemoveAt(counter);
                        if (tanks.Count != 0 && counter == 0) {
                            enemy = ((GameObject)(tanks[0]));
                            if (enemy != null) {
                                networkView.RPC("SetPaoEnemy",RPCMode.Others,new object[]{enemy.networkView.viewID});
                            }
                        }
                        if (tanks.Count == 0) {
                            enemy = null;
                            networkView.RPC("ClearPaoEnemy",RPCMode.Others);
                        }
                    }
                }
            }
        }
    }
    public virtual void RayCheck()
    {
        // With two or more targets, a 100-unit ray from the barrel checks the line of fire. If it
        // hits anything other than a unit, the front target moves to the back of the queue and the
        // next one becomes the enemy.
        if (tanks.Count > 1) {
            Ray ray = new Ray(firepoint.transform.position, firepoint.transform.forward);
            RaycastHit hitInfo;
            hitInfo = new RaycastHit();
            LayerMask layerMask = -2817;
            if (Physics.Raycast(ray,out hitInfo,100,layerMask)) {
                if (hitInfo.collider.tag == "Player" || hitInfo.collider.tag == "AITank" || hitInfo.collider.tag == "BigAITank") return;
                GameObject front = (GameObject)tanks[0];
                tanks.RemoveAt(0);
                tanks.Add(front);
                enemy = ((GameObject)(tanks[0]));
                if (enemy != null) {
                    networkView.RPC("SetPaoEnemy",RPCMode.Others,new object[]{enemy.networkView.viewID});
                }
            }
        }
    }
    public virtual void CheckArr()
    {
        // Decrementing counter after RemoveAt makes the loop check the entry that moved into the
        // same index.
        for (int counter = 0; counter < tanks.Count; counter++) {
            if ((GameObject)tanks[counter] == null) {
                tanks.RemoveAt(counter);
                counter--;
            }
        }
    }
    public virtual int PaoLevelHp()
    {
        // Level 1 gives 200 hp, 2 to 6 give 500, 7 to 12 give 800, 13 to 18 give 1200, and 19 and
        // up give 1500; any level below 1 gives 0.
        if (LocalSceneLevel_Information.lvNum == 1) {
            return 200;
        } else if (LocalSceneLevel_Information.lvNum >= 2 && LocalSceneLevel_Information.lvNum <= 6) {
            return 500;
        } else if (LocalSceneLevel_Information.lvNum >= 7 && LocalSceneLevel_Information.lvNum <= 12) {
            return 800;
        } else if (LocalSceneLevel_Information.lvNum >= 13 && LocalSceneLevel_Information.lvNum <= 18) {
            return 1200;
        } else if (LocalSceneLevel_Information.lvNum >= 19) return 1500; else return 0;
    }
    [RPC]
    public virtual void RpcPaoOpenFire()
    {
        GameObject bulletClone;
        // Plays a shot on a client: it aims at the enemy set by SetPaoEnemy, then spawns a bullet
        // with the same settings that OpenFire uses.
        Vector3 paoupAngles = paoup.transform.eulerAngles;
        paoupAngles.y = Quaternion.LookRotation(enemy.transform.position - paoup.transform.position).eulerAngles.y;
        paoup.transform.eulerAngles = paoupAngles;
        Vector3 turretAngles = turretpoint.transform.eulerAngles;
        turretAngles.x = Quaternion.LookRotation(enemy.transform.position - turretpoint.transform.position).eulerAngles.x;
        turretpoint.transform.eulerAngles = turretAngles;
        bulletClone = null;
        bulletClone = (GameObject)(Object.Instantiate(bullet, firepoint.transform.position, firepoint.transform.rotation));
        bulletClone.GetComponent<BulletProperty>().damage = atk;
        bulletClone.GetComponent<BulletProperty>().tankname = "defensive tower";
        bulletClone.GetComponent<BulletProperty>().team = team;
        bulletClone.GetComponent<BulletProperty>().is_network = true;
        bulletClone.GetComponent<BulletProperty>().is_AI = true;
    }
    [RPC]
    public virtual void SetPaoEnemy(NetworkViewID ID)
    {
        // Maps the server's network view ID to this peer's instance of that unit.
        enemy = NetworkView.Find(ID).gameObject;
    }
    [RPC]
    public virtual void ClearPaoEnemy()
    {
        enemy = null;
    }
}
