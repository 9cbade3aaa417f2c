using UnityEngine;

/// <summary>
/// Patrols along x between 16 and 18 at one unit per second, using the y rotation as the direction.
/// A y of 180 moves right, a y of 0 moves left, and each flip also mirrors the object. A player
/// collision parents player to car, and a player collision exit detaches this object's children.
/// </summary>
public class level5xcq : MonoBehaviour
{
    public GameObject car;
    public GameObject player;

    //增加速度
    float speed = 1f;
    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Move();
    }

    void Move()
    {
        // These are exact float comparisons. Only 0 and 180 are ever set here, and any other y
        // value stops all movement.
        if (transform.localEulerAngles.y == 180f)
        {
            transform.position += new Vector3(speed * Time.deltaTime, 0, 0);
            if (transform.position.x >= 18f)
            {
                transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }

        }

        // This check comes after the first branch, so in the frame where the rotation flips to 0
        // the object also takes one step left.
        if (transform.localEulerAngles.y == 0)
        {
            transform.position += new Vector3(-speed * Time.deltaTime, 0, 0);

            if (transform.position.x <= 16)
            {
                transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            }

        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if ("Player".Equals(collision.transform.tag))
        {
            // Parenting the player to car makes the player ride along with it.
            player.transform.parent = car.transform;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if ("Player".Equals(collision.transform.tag))
        {
            transform.DetachChildren();
        }
    }

}
