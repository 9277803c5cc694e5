/*
 * When this object hits a collider named Terrain or road, it plays the Die clip, waits one second
 * and reports a level failure. Every such hit starts another wait.
 */
using UnityEngine;
using System.Collections;

public class ObjectsCols : MonoBehaviour
{
    public AnimationClip Die;

    void Start()
    {

    }

    void Update()
    {
    }

    public void OnCollisionEnter(Collision col)
    {
        if (col.collider.name == "Terrain")
        {
            StartCoroutine(waittofail());
        }

        if (col.collider.name == "road")
        {
            StartCoroutine(waittofail());
        }
    }

    IEnumerator waittofail()
    {
        gameObject.GetComponent<Animation>().Play(Die.name);
        yield return new WaitForSeconds(1);
        GameObject.Find("RCCCanvas").GetComponent<GameStates>().LevelFail();
    }
}
