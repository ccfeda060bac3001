/*
 * Turns the radar with the player's yaw and each frame hides every blip, then colors blip i for
 * animal i when that animal is within range. Blips and PlayerController.animals are paired by
 * index, so gr needs at least as many entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class Radar : MonoBehaviour
{
    public GameObject[] gr;
    Transform pltr;
    PlayerController plc;
    const float MAXR = 150;
    Color calpha;

    void Awake()
    {
        calpha = new Color(1, 1, 1, 0);
        // Found by name, so the scene needs objects named Player and GameManager, the latter
        // carrying PlayerController.
        pltr = GameObject.Find("Player").transform;
        plc = GameObject.Find("GameManager").GetComponent<PlayerController>();
    }

    float x;
    float y;
    float a;

    void Update()
    {
        a = pltr.transform.rotation.eulerAngles.y;
        transform.rotation = Quaternion.Euler(0, 0, a);

        for (int i = 0; i < gr.Length; i++)
        {
            // Alpha 0 hides a blip until it is recolored below.
            gr[i].GetComponent<Image>().color = calpha;
        }


        for (int i = 0; i < plc.animals.Length; i++)
        {
            if (plc.animals[i] != null)
            {
                if (i < plc.animals.Length)
                {
                    Vector3 p = plc.animals[i].transform.position - pltr.position;
                    // 4950 is a squared distance, a range of about 70.4 units.
                    if (p.sqrMagnitude < 4950f)
                    {
                        // Aggressive bots are red, other bots yellow, and animals without a
                        // NewBotController green.
                        if (plc.animals[i].GetComponent<NewBotController>() != null)
                        {
                            if (plc.animals[i].GetComponent<NewBotController>().aggressive)
                            {
                                gr[i].GetComponent<Image>().color = Color.red;
                            }
                            else
                            {
                                gr[i].GetComponent<Image>().color = Color.yellow;
                            }
                        }
                        else
                        {
                            gr[i].GetComponent<Image>().color = Color.green;
                        }
                    }

                    a = pltr.rotation.eulerAngles.y;
                }
            }
        }
    }
}
