/*
 * Shows a bet token with a label and sprite chosen from the bet multiple, then moves it between
 * two world positions at a constant speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BauCuaItemTienBay : MonoBehaviour
{
    public tk2dTextMesh valueT;
    public tk2dSprite image;

	// Use this for initialization
	void Start ()
    {
	    	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setup (long loatDatCuoc, long minBet, Vector3 globalPositionStart, Vector3 globalPositionEnd)
    {
        // Travel time is distance / 1000, a speed of 1000 units per second; a distance of 500
        // gives 0.5 s.
        Vector3 vectorDif = globalPositionStart - globalPositionEnd;
        float length = vectorDif.magnitude;
        float timebay = length / 1000;
        this.valueT.text = string.Empty + Config.ConvertAmountToShortText(minBet * loatDatCuoc);
        this.image.SetSprite("t" + loatDatCuoc+"k");
        StartCoroutine(runTienBay(globalPositionStart, globalPositionEnd, timebay));
    }

    IEnumerator runTienBay (Vector3 start, Vector3 end, float timeBay)
    {
        float t = 0;
        // Lerp clamps, so overshooting t still ends exactly at end. A zero distance gives zero
        // time, so the loop is skipped and the token is never moved.
        while (t < timeBay) {
            t += Time.deltaTime;
            this.transform.position = Vector3.Lerp(start, end, t / timeBay);
            yield return null;
        }
    }

}
