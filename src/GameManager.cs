using UnityEngine;

/// <summary>
/// GamePlay scene. Holds the track pieces, the bonus and failed panels and the scene's six cars,
/// all hidden; Start takes the garage's balance and shows the car picked there.
/// </summary>
public class GameManager : MonoBehaviour
{

    public GameObject[] Tracks;
    public GameObject[] Cars;
    public int totalcoins;
    public GameObject bonus, coinsound, failedpanel;

    void Start()
    {
        totalcoins = PlayerPrefs.GetInt("totalcoins");
        // VehicleManager stores the index on show under "car" every frame.
        Cars[PlayerPrefs.GetInt("car")].SetActive(true);
    }
}
