/*
 * Moves the object left and right at one unit per second between 0.5 and 2.5 units to the right of
 * its start position.
 */
using UnityEngine;

public class carLevel2 : MonoBehaviour {
    float posX;
    Vector3 carPos;
    //增加速度
    float speed = 1f;
    bool flag = true;
    int direction = 1;
	// Use this for initialization
	void Start () {
        carPos = transform.position;
	}

    // Update is called once per frame
    void Update () {
        posX = transform.position.x;

        // Starting at offset 0, the object first moves right. After that it turns back at offset
        // 2.5 and again at 0.5.
        if (posX >= carPos.x + 2.5f)
        {
            direction = -1;
        } else if (posX <= carPos.x + 0.5f)
        {
            direction = 1;
        }

        transform.position += new Vector3(Time.deltaTime * direction, 0, 0);
    }
}
