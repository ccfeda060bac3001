/*
 * Remembers the last object staying in this trigger and its tag so PlayerController can offer
 * eating and aim its spells. Food and CanDamage entries get a 1.2 s hold while in contact, and
 * Update drops them once they are more than 11 units away during that hold.
 */
using UnityEngine;
using UnityEngine.AI;

public class PlayerTriggerCollider : MonoBehaviour
{
    public string coltag;
    public GameObject colobj;
    public float freezet;
    public float d;

    void Update()
    {
        freezet -= Time.deltaTime;
        if (freezet < 0)
        {
            freezet = 0;
        }
        else if (freezet >= 0)
        {
            if (coltag == "food" || coltag == "CanDamage")
            {    if (colobj != null)
                {
                    d = Vector3.Distance(colobj.transform.position, transform.position);
                    if (d > 11)
                    {
                        freezet = 0;
                        colobj = null;
                        coltag = "null";
                    }
                }
            }
        }
    }

    void OnTriggerStay(Collider col)
    {
        // Layer 12 and objects tagged ally or neutral are ignored.
        if (col.gameObject != null && col.gameObject.layer != 12
            && !col.CompareTag("ally") && !col.CompareTag("neutral")
            )
        {
            colobj = col.gameObject;
            coltag = col.gameObject.tag;
            if (coltag == "food" || coltag == "CanDamage")
            {
                freezet = 1.2f;
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("food") || col.CompareTag("Animal") || col.CompareTag("water") || col.CompareTag("CanDamage"))
        {
            // Exits of other tags leave the stored entry in place.
            colobj = null;
            coltag = null;
        }
    }
}
