/*
 * Handles the car's trigger and collision events during play: two track pieces leapfrog each
 * other, bonus pickups add coins, and hitting traffic ends the run. It finds the scene's
 * GameManager in Start and then uses its Tracks, coin total and panels, so gm must be set before
 * any trigger fires.
 */
using UnityEngine;

public class trackcontroller : MonoBehaviour
{

    public GameManager gm;
    public GameObject cube;
    public GameObject cube2;

    void Start()
    {
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("to14") )
        {
            // Places Tracks[0] 3525 units lower on z than Tracks[1]; the "to13" branch does the
            // reverse, so the two pieces keep swapping places. The trigger object is turned off,
            // and OnOf turns cube and cube2 back on two seconds later.
            gm.Tracks[0].transform.position = gm.Tracks[1].transform.position + new Vector3(0, 0, -3525);
            other.gameObject.SetActive(false);
            Invoke("OnOf", 2f);
        }
        if (other.gameObject.CompareTag("to13") )
        {
            gm.Tracks[1].transform.position = gm.Tracks[0].transform.position + new Vector3(0, 0, -3525);
            other.gameObject.SetActive(false);
            Invoke("OnOf", 2f);
        }
        if (other.gameObject.CompareTag("Bonus"))
        {
            // Adds 20 coins, storing the sum under "Coins" and again under "totalcoins", where the
            // garage reads its balance; 100 becomes 120.
            PlayerPrefs.SetInt("Coins", gm.totalcoins + 20);
            gm.totalcoins = PlayerPrefs.GetInt("Coins");
            other.gameObject.SetActive(false);
            PlayerPrefs.SetInt("totalcoins", gm.totalcoins);
            gm.bonus.SetActive(true);
            gm.coinsound.SetActive(true);
            Invoke("Falser", 2f);
        }
    }

    public void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Traffic"))
        {
            gm.failedpanel.SetActive(true);
            // A timeScale of 0 freezes movement based on Time.deltaTime and any pending Invoke
            // such as Falser. Making the body kinematic stops further physics responses.
            Time.timeScale = 0;
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    public void OnOf()
    {
        cube.SetActive(true);
        cube2.SetActive(true);
    }

    public void Falser()
    {
        gm.bonus.SetActive(false);
        gm.coinsound.SetActive(false);
    }

    public void Stoper()
    {
        gm.failedpanel.SetActive(true);
    }
}
