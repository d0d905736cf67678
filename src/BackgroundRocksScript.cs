/*
 * Scrolls a background rock left at a speed scaled by the submarine's current speed. Once it falls
 * 15 units behind, it jumps 21.5 units ahead, so the rocks recycle endlessly.
 */
using UnityEngine;

public class BackgroundRocksScript : MonoBehaviour
{
    private GameObject Submarine;
    public float step = -0.015f;

    void Start()
    {
        Submarine = GameObject.Find("Submarine");
    }

    void Update()
    {
        transform.Translate(step * Submarine.GetComponent<SubmarineScript>().CurrentSpeed * Time.deltaTime, 0, 0);   
        if (gameObject.transform.position.x - Submarine.transform.position.x < -15f)
            gameObject.transform.position = new Vector2(Submarine.transform.position.x + 21.5f, gameObject.transform.position.y);
    }
}
