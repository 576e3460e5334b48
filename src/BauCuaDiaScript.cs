/*
 * Animates a plate (diaObj) and its cover (upObj) through a shake sequence and then a reveal
 * sequence, and shows the round's result. Each step is an iTween tween whose completion message
 * starts the next step, so the order is fixed. Shaking goes ScaleUp, ShakeDia, ShakeFinished,
 * ScaleDown, and then the screen's ShakeDiaFinished. The reveal starts at SetStartResult, which
 * stores per-face counts in listKq, places the sprites under the cover, lifts it, and ends in
 * showKq, which enlarges the results and calls the screen's MoDiaFinished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BauCuaDiaScript : MonoBehaviour
{
    public AudioClip lacdia;
    public AudioClip moBat;

    public GameObject showMatchResult;

    public GameObject diaObj;

    public List<tk2dSprite> listResults = new List<tk2dSprite>();
    /// <summary>
    /// Count for each face, where index i is face i+1, filled digit by digit from the match result;
    /// for example 102000 gives [1,0,2,0,0,0].
    /// </summary>
    public int[] listKq = new int[6];
    const int NO_KQ = 3;
    /// <summary>
    /// Number of faces with a nonzero count, not the number of dice; 2 for the example above.
    /// </summary>
    public int noKq;

    public tk2dSprite upObj;

    public List<tk2dSprite> listSpriteKq;
    /// <summary>
    /// Final local positions for the three enlarged result sprites in showKq: left, centre, right.
    /// </summary>
    private List<Vector3> listEndPos = new List<Vector3> ()
    {
        new Vector3(-250, 0, 0), Vector3.zero, new Vector3(250, 0)
    };
    /// <summary>
    /// Start point from which the enlarged sprites fly out while growing from zero scale.
    /// </summary>
    private Vector3 posBg = new Vector3(90, 280, 0);

    // Use this for initialization
    void Start ()
    {
        showMatchResult.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update ()
    {
       
    }

    #region lac dia
    
    public void StartXocDia()
    {
        ScaleUp();
    }
    public void ScaleUp()
    {
        // iTween runs the value tween on diaObj but sends ValueUpdate and the completion message
        // by name to this object, so these method names must stay in step; the scale change lands
        // on this object's transform.
        iTween.ValueTo(this.diaObj, iTween.Hash("from", 1f, "to", 1.2f, "time", 0.75f, "oncompletetarget", this.gameObject, "oncomplete", "ScaleUpFinished", "onupdate", "ValueUpdate", "onupdatetarget", this.gameObject));
    }
    public void ScaleUpFinished()
    {
        ShakeDia();
    }

    public void ShakeDia()
    {
        // The sound fires 0.2 s in, while the shake starts after a 0.5 s delay and lasts 5 s.
        Invoke("SoundLacDia", 0.2f);
        iTween.ShakePosition(this.diaObj, iTween.Hash("x", 25f, "y", 25f, "time", 5f, "delay", 0.5f));
    }

    public void SoundLacDia()
    {
        GetComponent<AudioSource>().PlayOneShot(this.lacdia, Config.sound);
    }

    public void SoundMoBat()
    {
        GetComponent<AudioSource>().PlayOneShot(this.moBat, Config.sound);
    }

    /// <summary>
    /// Snaps to the enlarged scale and a fixed local position, and stops tweens still running on
    /// diaObj so the shake cannot fight the scale-down that follows.
    /// </summary>
    public void ShakeFinished()
    {
        this.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        this.gameObject.transform.localPosition = new Vector3(105, 265, 550);
        iTween.Stop(this.diaObj);
        this.ScaleDown();
    }
    public void ValueUpdate(float value)
    {
        this.gameObject.transform.localScale = new Vector3(value, value, value);
    }
    public void ScaleDown()
    {
        iTween.ValueTo(this.diaObj, iTween.Hash("from", 1.2f, "to", 1f, "time", 0.75f, "oncompletetarget", this.gameObject, "oncomplete", "ScaleDownFinished", "onupdate", "ValueUpdate", "onupdatetarget", this.gameObject));
    }
    public void ScaleDownFinished()
    {
        Debug.Log("ScaleDownFinished");
        if(BauCuaScreen.Instance != null)
        {
            // The null check lets the plate animate without a screen instance; otherwise the
            // screen is told the shake is over.
            BauCuaScreen.Instance.ShakeDiaFinished();
        }
    }
    #endregion lac dia

    #region show KQ
    public void SetStartResult(int matchResult)
    {
        Debug.Log("match result: "+ matchResult);
        // Formats to six digits with leading zeros, one digit per face, so the padding loop below
        // adds nothing for values of up to six digits.
        string strkq = matchResult.ToString("000000");
        for (int i = 0; i < 6 - strkq.Length; i++)
        {
            strkq = "0" + strkq;
        }
        Debug.Log("strkq: "+ strkq);
        noKq = 0;
        for (int i = 0; i < strkq.Length; i++)
        {
            string tmpS = strkq[i].ToString();
            // TryParse writes 0 on failure, so a non-digit character leaves that face at zero.
            int.TryParse(tmpS, out listKq[i]);
            if (listKq[i] != 0)
                noKq++;
        }
        this.ResetPosition();
        this.MoDia();
    }

    public void ResetPosition()
    {
        // j walks listResults, and each die takes one slot in face order.
        int j = 0;
        for (int i = 0; i < listKq.Length; i++)
        {
            if(listKq[i] > 0)
            {
                for (int k = listKq[i]; k > 0; k--)
                {
                    float x = Random.Range(-20f, 10f);
                    float y = Random.Range(-5f, 5f);
                    int x1 = -20;
                    int y1 = -15;
                    // Result sprites stack in a left column near x -20 by slot: slot 0 at y -35,
                    // slot 1 at 0, slot 2 onward at 35, each with random jitter. With [1,0,2,...],
                    // slot 0 gets kq1, and slots 1 and 2 get kq3.
                    if (j >= 2)
                        y1 = 35;
                    else if (j >= 1)
                        y1 = 0;
                    else
                        y1 = -35;
                    listResults[j].SetSprite("kq" + (i + 1));
                    listResults[j].gameObject.transform.localPosition = new Vector3(x1 + x, y1 + y, -2);
                    j++;
                }
            }
        }
        // Leftover slots get the blank kq0 sprite in a right column near x 20, with rows chosen by
        // slots 3, 4 and 5 onward. They sit at z -1, while result sprites sit at z -2.
        for (; j < listResults.Count; j++)
        {
            float x = Random.Range(-10f, 20f);
            float y = Random.Range(-5, 5);
            int x1 = 20;
            int y1 = -15;
            if (j >= 5)
                y1 = 35;
            else if (j >= 4)
                y1 = 0;
            else
                y1 = -35;
            listResults[j].SetSprite("kq0");
            listResults[j].gameObject.transform.localPosition = new Vector3(x1 + x, y1 + y, -1);
        }
    }

    public void MoDia()
    {
        MoDiaScaleUp();
    }

    public void MoDiaScaleUp()
    {
        iTween.ValueTo(this.diaObj, iTween.Hash("from", 1f, "to", 1.2f, "time", 0.5f, "oncompletetarget", this.gameObject, "oncomplete", "MoDiaScaleUpFinished", "onupdate", "ValueUpdate", "onupdatetarget", this.gameObject));
    }
    public void MoDiaScaleUpFinished()
    {
        this.MoveDiaOut();
    }

    public void MoveDiaOut()
    {
        this.SoundMoBat();
        // Lifts the cover to local y 500 after a 0.25 s delay, which uncovers the sprites that
        // ResetPosition placed.
        iTween.MoveTo(upObj.gameObject, iTween.Hash(
            "y", 500,
            "z", -2,
            "time", 0.5f,
            "delay", 0.25f,
            "oncompletetarget", this.gameObject,
            "oncomplete", "MoDiaOutFinished",
            "easetype", iTween.EaseType.linear,
            "islocal", true
            ));
    }
    public void MoDiaOutFinished()
    {
        MoDiaScaleDown();
    }

    public void MoDiaScaleDown()
    {
        // The one-second delay keeps the plate open before it shrinks and the enlarged results
        // appear.
        iTween.ValueTo(this.diaObj, iTween.Hash("from", 1.2f, "to", 1f, "time", 0.5f, "delay", 1f, "oncompletetarget", this.gameObject, "oncomplete", "MoDiaScaleDownFinished", "onupdate", "ValueUpdate", "onupdatetarget", this.gameObject));
    }
    public void MoDiaScaleDownFinished()
    {
        
        StartCoroutine (showKq());                                                        
    }

    IEnumerator showKq ()
    {
        showMatchResult.gameObject.SetActive(true);
        Vector3 tmp = Vector3.zero;
        // get sprite
        int tmpIndex = 0;
        // Gives listSpriteKq one "<face>to" sprite per die, in face order, so the list needs at
        // least as many entries as there are dice.
        for (int i = 0; i < listKq.Length; i++)
        {
            if (listKq [i] != 0) {
                int tmpI = listKq [i];
                while (tmpI > 0) {	                            
                        	
                    listSpriteKq [tmpIndex].SetSprite ((i + 1).ToString () + "to");
                    tmpIndex++;
                    tmpI--;
                }
            }
        }
        // zero position
        for (int j = 0; j < 3; j++) {
            listSpriteKq[j].transform.localPosition = posBg;
            listSpriteKq[j].transform.localScale = Vector3.zero;
        }
        float tmpTime = 0;
        // Runs for about one second. Lerp clamps the fraction, so the last frame lands exactly on
        // listEndPos at full scale.
        while (tmpTime < 1) {
            tmpTime += Time.deltaTime;
            for (int j = 0; j < 3; j++) {
                listSpriteKq [j].transform.localPosition = Vector3.Lerp (posBg, listEndPos [j], tmpTime / 1);
                listSpriteKq [j].transform.localScale = Vector3.Lerp (Vector3.zero, Vector3.one, tmpTime / 1);
            }
            yield return null;
        }
        // The results stay up for 3 s and are then hidden. The screen is notified at once, and the
        // cover comes back 2 s later through Invoke.
        yield return new WaitForSeconds (3);
        showMatchResult.gameObject.SetActive (false);
        Invoke ("MoDiaIn", 2);
        BauCuaScreen.Instance.MoDiaFinished ();
    }

    public void MoDiaIn()
    {
        // Lowers the cover to local y 0 and z -4, the same closed pose that ResetDia sets.
        iTween.MoveTo(upObj.gameObject, iTween.Hash(
            "y", 0,
            "z", -4,
            "time", 0.5f,
            "oncompletetarget", this.gameObject,
            "oncomplete", "MoveDiaOutFinished",
            "islocal", true,
            "easetype", iTween.EaseType.linear
            ));
    }

    #endregion show Ketqua

    public void ResetDia ()
    {
        // Closes the cover instantly, without animation.
        upObj.gameObject.transform.localPosition = new Vector3(0, 0, -4);
    }

}
