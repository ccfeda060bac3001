/*
 * Trigger-based herd building on the player's sphere collider. When the player touches a "neutral"
 * object and has an ally point, the recruit button appears; without a point, a message is set and
 * allyConvas is spawned. When the player touches an "ally" that has not bred yet, the child button
 * appears once the times countdown has run out. GetOverHere, called by these buttons, either turns
 * the neutral into an ally or spawns a child from the hChild template next to the partner. Either
 * way, Update keeps the trigger off for 0.3 s afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class neutralToAlly : MonoBehaviour
{

    public GameObject btnGetAlly;
    public GameObject btnGetChild;
    GameObject ally;
    GameObject allyLover;
    /// <summary>
    /// Seconds left during which this object's SphereCollider stays disabled; set to 0.3 after each
    /// action.
    /// </summary>
    float timer;
    bool isActiveAlly;
    GameObject misObj;
    public GameObject plGm;
    public GameObject hChild;
    SP_upgradeMenu SP;
    public FadeRed fadeToSex;
    private GameManager gm;

    public GameObject textLvl;
    /// <summary>
    /// Breeding cooldown: it counts down only after isActiveAlly is set, and the child button
    /// appears only when it is at or below zero.
    /// </summary>
    public float times;

    public GameObject allyConvas;


    void Start()
    {
      
    }
    void Update()
    {
        // isActiveAlly is only ever set to true here, so after the first recruit-ready contact the
        // countdown keeps running and passes below zero.
        if (isActiveAlly == true) { times -= Time.deltaTime; }
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            // While the timer is running the trigger stays off, so the object that just changed
            // tag and colliders is not picked up again at once.
            GetComponent<SphereCollider>().enabled = false;
        }
        else
        {
            if (GetComponent<SphereCollider>().enabled == false)
            {
                GetComponent<SphereCollider>().enabled = true;
            }
        }

    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("neutral"))
        {

            // Recruiting needs at least one allyAmount point. Clearing allyLover makes GetOverHere
            // take the recruit branch.
            if (plGm.GetComponent<GameManager>().playerInfo.allyAmount >= 1)
            {
                misObj = null;
                allyLover = null;
                ally = coll.gameObject;
                btnGetAlly.SetActive(true);
                isActiveAlly = true;
            }
            else
            {
                // Every branch sets the same text. A PLEVEL of exactly 5, 15, 25, 30 or 35, or 50
                // and above, matches no branch and leaves the label unchanged.
                if ((plGm.GetComponent<GameManager>().playerInfo.PLEVEL) < 5)
                {
                  textLvl.GetComponent<Text>().text = "Increase your herd points to recruit new bear";
                }
                if (plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 15 && plGm.GetComponent<GameManager>().playerInfo.PLEVEL >5)
                {
                    textLvl.GetComponent<Text>().text = "Increase your herd points to recruit new bear";
                }
                if (plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 25 && plGm.GetComponent<GameManager>().playerInfo.PLEVEL >15)
                {
                 textLvl.GetComponent<Text>().text = "Increase your herd points to recruit new bear";
               }
                if (plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 30 && plGm.GetComponent<GameManager>().playerInfo.PLEVEL >25)
                {
                   textLvl.GetComponent<Text>().text = "Increase your herd points to recruit new bear";
                }
                if (plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 35 && plGm.GetComponent<GameManager>().playerInfo.PLEVEL >30)
                {
                 textLvl.GetComponent<Text>().text = "Increase your herd points to recruit new bear";
                 }
                if (plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 50 && plGm.GetComponent<GameManager>().playerInfo.PLEVEL > 35)
                {
                  textLvl.GetComponent<Text>().text = "Increase your herd points to recruit new bear";
                }
               // A new copy of allyConvas is created on each contact without a point.
               Instantiate(allyConvas);
            }
        }
      






        if (coll.CompareTag("ally"))
        {
            // Allies that have already bred are skipped. allyLover is stored even while times is
            // above zero; only the button waits for the cooldown.
            if (coll.gameObject.GetComponent<allyScript>().iFuckedWithYou == false)
            {
                allyLover = coll.gameObject;
                if (times <= 0)
                { 
                btnGetChild.SetActive(true);
                }
            }
        }
    }

    void OnTriggerExit(Collider coll)
    {

        // Leaving any object with either tag clears all targets and hides both buttons, even if
        // that object was not the current target.
        if (coll.CompareTag("neutral"))
        {
            ally = null;
            misObj = null;
            allyLover = null;
            btnGetAlly.SetActive(false);
            btnGetChild.SetActive(false);
        }

        if (coll.CompareTag("ally"))
        {
            ally = null;
            misObj = null;
            allyLover = null;
            btnGetAlly.SetActive(false);
            btnGetChild.SetActive(false);
        }


    }

    /// <summary>
    /// A neutral target wins over a partner; the child branch runs only when ally is null.
    /// </summary>
    public void GetOverHere()
    {

        if (ally != null)
        {
            if (plGm.GetComponent<GameManager>().playerInfo.allyAmount >= 1)
            {

                // A recruit spends one ally point, raises MyAlly and currentHorse, and grants one
                // child point, which the child branch uses later.
                plGm.GetComponent<PlayerController>().currentHorse++;

                GetComponent<SphereCollider>().enabled = false;
                btnGetAlly.SetActive(false);
                btnGetChild.SetActive(false);
                timer = 0.3f;
                // The retagged object now goes through the "ally" branch of OnTriggerEnter on
                // later contacts.
                ally.GetComponent<SphereCollider>().enabled = true;
                ally.tag = "ally";
                ally.GetComponent<allyScript>().isAlly = true;


                plGm.GetComponent<GameManager>().playerInfo.MyAlly += 1;
                plGm.GetComponent<GameManager>().playerInfo.allyAmount -= 1;
                plGm.GetComponent<GameManager>().playerInfo.childAmount += 1;
                Debug.Log("Child"+plGm.GetComponent<GameManager>().playerInfo.childAmount);

            }


        }
        else if (allyLover != null)

        {
            Debug.Log("####Chilllld  "+ plGm.GetComponent<GameManager>().playerInfo.childAmount);
            if (allyLover.GetComponent<allyScript>().iFuckedWithYou == false)
            {
            Debug.Log("####Chilllld  " + plGm.GetComponent<GameManager>().playerInfo.childAmount);
                // Needs one child point, which is spent at the end of this branch.
                if (plGm.GetComponent<GameManager>().playerInfo.childAmount >= 1)
                {

                    Debug.Log("FUCK");
                    plGm.GetComponent<PlayerController>().currentChild++;

                    plGm.GetComponent<GameManager>().playerInfo.MyChildren += 1;

                    

                    // The fade image is switched on here, and the fade coroutine switches it off
                    // after 2 s.
                    fadeToSex.GetComponent<Image>().enabled = true;
                    StartCoroutine(fade());
                    fadeToSex.StartFade();


                    // Marks the partner so that OnTriggerEnter and this method skip it from now
                    // on.
                    allyLover.GetComponent<allyScript>().iFuckedWithYou = true;
                    // hChild is a shared template: it is set up as an ally with a larger capsule
                    // (radius 1.4) before cloning, so that the copy is born an ally.
                    hChild.GetComponent<allyScript>().iAmYourChild = true;
                    hChild.GetComponent<allyScript>().isAlly = true;



                    GetComponent<SphereCollider>().enabled = false;
                    btnGetAlly.SetActive(false);
                    btnGetChild.SetActive(false);
                    timer = 0.3f;
                    hChild.GetComponent<SphereCollider>().enabled = true;

                    hChild.GetComponent<CapsuleCollider>().radius = 1.4f;
                    hChild.GetComponent<CapsuleCollider>().center = new Vector3(0, 1.7f, 0.27f);
                    hChild.tag = "ally";


                    // The child appears 2 units further along x and z than the partner, with the
                    // partner's rotation.
                    GameObject child = Instantiate(hChild, new Vector3(allyLover.transform.position.x + 2f,
                        allyLover.transform.position.y, allyLover.transform.position.z + 2f),
                        allyLover.transform.rotation);




                    // Puts the template back to its neutral values (radius 0.8, tag "neutral") so
                    // later clones start from the same state.
                    hChild.GetComponent<allyScript>().iAmYourChild = false;
                    hChild.GetComponent<SphereCollider>().enabled = false;
                    hChild.GetComponent<allyScript>().isAlly = false;
                    hChild.GetComponent<CapsuleCollider>().radius = 0.8f;
                    hChild.GetComponent<CapsuleCollider>().center = new Vector3(0, 0.86f, 0.27f);
                    hChild.tag = "neutral";
                    plGm.GetComponent<GameManager>().playerInfo.childAmount -= 1;

                }

            }

        }





    }


    /// <summary>
    /// Hides the fade image after 2 seconds.
    /// </summary>
    IEnumerator fade()
    {
        yield return new WaitForSeconds(2);
        fadeToSex.GetComponent<Image>().enabled = false;
    }
}
