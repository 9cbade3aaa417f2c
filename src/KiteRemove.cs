/*
 * Any trigger entry starts this object drifting left at 2 units per second. Any collision parents
 * the assigned player to the assigned car, and any collision exit detaches this object's own
 * children.
 */
using UnityEngine;

public class KiteRemove : MonoBehaviour {

    bool isMoving = false;
    public GameObject player;
    public GameObject car;
    // Use this for initialization

    // Update is called once per frame
    void Update () 
    {
        if (isMoving) 
        {
            transform.position += new Vector3(-2f * Time.deltaTime, 0, 0);
        }
    }

    void Start()
    {
        
    }

    //风筝飞起
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // There is no tag check here, so any collider starts the drift, and it never stops.
        isMoving = true;
    }

    //角色站到车上
    private void OnCollisionEnter2D(Collision2D collision)
    {
        player.transform.parent = car.transform;
    }

    //角色与车脱离
    private void OnCollisionExit2D(Collision2D collision)
    {
        // This detaches the children of this object, not of car.
        transform.DetachChildren();
    }
}
