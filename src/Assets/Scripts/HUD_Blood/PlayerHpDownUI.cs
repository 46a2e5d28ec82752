/*
 * Floating damage number: it picks up the main camera on wake, turns to the camera's heading every
 * 0.1 s and drifts up 0.2 units per second. It destroys itself after one second. The spawner calls
 * ShowHpDownUI to set the text to "-" and the damage.
 */
using UnityEngine;

[System.Serializable]
public class PlayerHpDownUI : MonoBehaviour
{
    public Camera cam;
    public virtual void Awake()
    {
        FindCamera();
        InvokeRepeating("LookAtObj",0,0.1f);
        Invoke("DestroyUI",1);
    }
    public virtual void ShowHpDownUI(int damage)
    {
        gameObject.GetComponent<exSpriteFont>().renderCamera = cam;
        gameObject.GetComponent<exSpriteFont>().text = ("-" + damage);
    }
    public virtual void Update()
    {
        transform.Translate(0,0.2f*Time.deltaTime,0);
    }
    public virtual void DestroyUI()
    {
        Object.Destroy(gameObject);
    }
    public virtual void FindCamera()
    {
        cam = Camera.main;
    }
    public virtual void LookAtObj()
    {
        // Pitch and roll are zeroed and yaw is copied from the camera, so the label stays upright
        // and faces the way the camera faces.
        if (cam != null) {
            Vector3 angles = transform.eulerAngles;
            angles.x = 0;
            transform.eulerAngles = angles;
            angles = transform.eulerAngles;
            angles.z = 0;
            transform.eulerAngles = angles;
            angles = transform.eulerAngles;
            angles.y = cam.transform.eulerAngles.y;
            transform.eulerAngles = angles;
        }
    }
}
