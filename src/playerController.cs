/*
 * Moves the object forward along its local z at speed units per second, while each Leftturn or
 * Rightturn call shifts it sideways by one frame's worth.
 */
using UnityEngine;

public class playerController : MonoBehaviour
{

    public float speed, lefter, righter;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
    }

    public void Leftturn()
    {
        transform.Translate(Vector3.left * Time.deltaTime * lefter);
    }
    public void Rightturn()
    {
        transform.Translate(Vector3.right * Time.deltaTime * righter);
    }

}
