/*
 * Tracks a team base's hit points. On the server, trigger hits from enemy bullets and grenades are
 * capped and sent to every peer through the BaseBeHit RPC. That RPC lowers hp and refreshes both
 * health bars, and on the server it also runs CheckBaseHP. The shooter sees a floating damage
 * number, spawned directly when the sender is the server's own player and sent by RPC to that
 * shooter otherwise. When hp reaches zero, the base names the other team as winner, destroys
 * itself and loads an end scene.
 */
using UnityEngine;

[System.Serializable]
public class BaseProperty : MonoBehaviour
{
    public BatterScore batterScore;
    public BloodVolume bloodVolume;
    public GlobalBloodUI globalBloodUI;
    public int maxhp;
    public int hp;
    public string team;
    public GameObject HpDownUI;
    public bool is_Local;
    public bool baseIsDestroy;
    /// <summary>
    /// Defaults only; Start always overwrites hp with maxhp.
    /// </summary>
    public BaseProperty()
    {
        this.maxhp = 8000;
        this.hp = 8000;
        this.team = string.Empty;
    }
    public virtual void Start()
    {
        // Local bases take maxhp from the level number, for example 200 on level 1, before hp is
        // filled from it.
        if (is_Local) {
            maxhp = BaseLevelHp();
        }
        // Needs a scene object named NetWork that carries BatterScore; CheckBaseHP announces the
        // winner through it.
        batterScore = GameObject.Find("NetWork").GetComponent<BatterScore>();
        hp = maxhp;
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        // Only the server resolves hits; other peers learn of the damage through BaseBeHit.
        if (Network.isServer) {
            BulletProperty bulletPropertyFromOther;
            int localdamage;
            if (other.tag == "bullet") {
                bulletPropertyFromOther = other.GetComponent<BulletProperty>();
                if (bulletPropertyFromOther.team != team) {
                    localdamage = bulletPropertyFromOther.damage;
                    // Bullet damage is capped at 50, and a rotate shot always deals 20: a bullet
                    // with 80 deals 50, or 20 if it is a rotate shot.
                    if (localdamage > 50) {
                        localdamage = 50;
                    }
                    if (bulletPropertyFromOther.is_rotateShoot) {
                        localdamage = 20;
                    }
                    networkView.RPC("BaseBeHit",RPCMode.All,new object[]{localdamage});
                    // Only player shooters get a damage number. The server draws it itself for its
                    // own player; every other shooter gets an RPC addressed to that player alone.
                    if (bulletPropertyFromOther.is_player) {
                        if (bulletPropertyFromOther.sender.ToString() == "0") {
                            this.ShowHpDownUI(localdamage);
                        } else networkView.RPC("RPCShowHpDownUI",bulletPropertyFromOther.sender,new object[]{localdamage});
                    }
                }
            }
            GrenadeProperty grenadePropertyFromOther;
            int localnewdamage;
            if (other.tag == "grenade") {
                grenadePropertyFromOther = other.GetComponent<GrenadeProperty>();
                if (grenadePropertyFromOther.team != team) {
                    localnewdamage = grenadePropertyFromOther.damage;
                    // Grenades are capped at 20, and unlike bullets they show the number for any
                    // sender, not only players.
                    if (localnewdamage > 20) {
                        localnewdamage = 20;
                    }
                    networkView.RPC("BaseBeHit",RPCMode.All,new object[]{localnewdamage});
                    if (grenadePropertyFromOther.sender.ToString() == "0") {
                        this.ShowHpDownUI(localnewdamage);
                    } else networkView.RPC("RPCShowHpDownUI",grenadePropertyFromOther.sender,new object[]{localnewdamage});
                }
            }
        }
    }
    public virtual void ShowHpDownUI(int damage)
    {
        // Spawns the damage label 11 units above the base, scaled by 20, and has PlayerHpDownUI
        // fill in the text.
        GameObject hpDownUI = (GameObject)Object.Instantiate(HpDownUI, new Vector3(transform.position.x, transform.position.y + 11, transform.position.z), transform.rotation);
        hpDownUI.transform.localScale = new Vector3(20, 20, 20);
        hpDownUI.GetComponent<PlayerHpDownUI>().ShowHpDownUI(damage);
    }
    [RPC]
    public virtual void RPCShowHpDownUI(int damage)
    {
        // Does the same as ShowHpDownUI, on the shooting client that received the RPC.
        GameObject hpDownUI = (GameObject)Object.Instantiate(HpDownUI, new Vector3(transform.position.x, transform.position.y + 11, transform.position.z), transform.rotation);
        hpDownUI.transform.localScale = new Vector3(20, 20, 20);
        hpDownUI.GetComponent<PlayerHpDownUI>().ShowHpDownUI(damage);
    }
    [RPC]
    public virtual void LoadEndMain()
    {
        Application.LoadLevel("EndMenu");
    }
    [RPC]
    public virtual void BaseBeHit(int damage)
    {
        // Runs on every peer, so each peer keeps its own hp; only the server checks whether the
        // base is destroyed.
        hp -= damage;
        bloodVolume.UpdateBlood(maxhp,hp);
        // The global bar is fetched from under the main camera on the first hit that finds it
        // unset.
        if (globalBloodUI == null) {
            this.SetGlobalBloodUI();
        }
        globalBloodUI.UpdateBlood(gameObject.name,maxhp,hp);
        BatterMessage.BasebeHitMessage(team);
        if (Network.isServer) {
            this.CheckBaseHP();
        }
    }
    public virtual void SetGlobalBloodUI()
    {
        globalBloodUI = Camera.main.GetComponentInChildren<GlobalBloodUI>();
    }
    public virtual void CheckBaseHP()
    {
        // baseIsDestroy makes the end handling run once even if more hits arrive. A team A loss
        // reports B as winner and a team B loss reports A; any other team string only sets the
        // flag.
        if (hp <= 0 && !baseIsDestroy) {
            baseIsDestroy = true;
            if (team == "A") {
                if (!is_Local) {
                    // The winner RPC is buffered for peers that join later. Destroy takes effect
                    // at the end of the frame, so the LoadEndMain RPC on this object still goes
                    // out; local games load "EndMenu Local" directly.
                    batterScore.networkView.RPC("RPCWhoTeamWin",RPCMode.AllBuffered,new object[]{"B"});
                    Object.Destroy(gameObject);
                    networkView.RPC("LoadEndMain",RPCMode.All);
                } else {
                    batterScore.networkView.RPC("RPCWhoTeamWin",RPCMode.AllBuffered,new object[]{"B"});
                    Object.Destroy(gameObject);
                    Application.LoadLevel("EndMenu Local");
                }
            } else if (team == "B") {
                if (!is_Local) {
                    batterScore.networkView.RPC("RPCWhoTeamWin",RPCMode.AllBuffered,new object[]{"A"});
                    Object.Destroy(gameObject);
                    networkView.RPC("LoadEndMain",RPCMode.All);
                } else {
                    batterScore.networkView.RPC("RPCWhoTeamWin",RPCMode.AllBuffered,new object[]{"A"});
                    Object.Destroy(gameObject);
                    Application.LoadLevel("EndMenu Local");
                }
            }
        }
    }
    public virtual int BaseLevelHp()
    {
        // Level 1 gives 200 hp; every other level gives 1000.
        if (LocalSceneLevel_Information.lvNum == 1) return 200; else return 1000;
    }
}
