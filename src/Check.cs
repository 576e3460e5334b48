/*
 * Logs the sprite collections and fonts used by tk2d sprites and text meshes when an on-screen
 * button is clicked. OnGUI walks the GameObjects returned by FindObjectsOfType and has
 * GetAllChilds gather their descendants depth-first into the shared childsOfGameobject field. It
 * then checks those gathered objects and each object itself, building two comma-separated strings
 * that it writes to the console.
 */
using UnityEngine;
using System.Collections.Generic;

public class Check : MonoBehaviour {

    /// <summary>
    /// Filled by GetAllChilds and read in OnGUI; nothing here removes entries, so it holds the
    /// descendants of every object visited so far.
    /// </summary>
    private List<GameObject> childsOfGameobject = new List<GameObject>();

    void OnGUI()
    {
        // GUI.Button returns true only when a click on it completes, so the scan runs once per
        // click.
        if (GUI.Button(new Rect(10, 70, 50, 30), "Click"))
            
        {
            tk2dSprite sprite;
            string text = "sprite : ";

            tk2dTextMesh mesh;
            string fontText = "font : ";

            foreach (GameObject gameobj in FindObjectsOfType(typeof(GameObject)))
            {
                GetAllChilds(gameobj);

                foreach (GameObject childGameObj in childsOfGameobject)
                {
                    sprite = childGameObj.GetComponent<tk2dSprite>();
                    if (sprite != null)
                    {
                        // A child whose sprite has no collection is reported by its GameObject
                        // name instead.
                        if (sprite.Collection == null)
                        {
                            text += "null object:" + childGameObj.gameObject.name + ", ";
                        }
                        else if (!text.Contains(sprite.Collection.name))
                        {
                            text += sprite.Collection.name + ", ";
                        }
                    }

                    mesh = childGameObj.GetComponent<tk2dTextMesh>();
                    if (mesh != null)
                    {
                        // Contains is a substring test, so a font name already present, even
                        // inside a longer name, is not added again.
                        if (!fontText.Contains(mesh.font.name))
                        {
                            fontText += mesh.font.name + ", ";
                        }
                    }
                }

                sprite = gameobj.GetComponent<tk2dSprite>();
                // Unlike the child loop, the object itself adds nothing when its collection is
                // null.
                if (sprite != null && sprite.Collection != null)
                    if (!text.Contains(sprite.Collection.name))
                    {
                        text += sprite.Collection.name + ", ";
                    }

                mesh = gameobj.GetComponent<tk2dTextMesh>();
                if (mesh != null)
                {
                    if (!fontText.Contains(mesh.font.name))
                    {
                        fontText += mesh.font.name + ", ";
                    }
                }
            }

            Debug.Log(text);
            Debug.Log(fontText);
        }
    }

	// Update is called once per frame
	void Update () 
    {
        
	}

    private List<GameObject> GetAllChilds(GameObject transformForSearch)
    {
        List<GameObject> returnIt = new List<GameObject>();
        // Iterating a Transform yields its direct children; recursing before adding puts each
        // child's descendants into the list ahead of the child itself.
        foreach (UnityEngine.Transform requiredTransform in transformForSearch.transform)
        {
            GetAllChilds(requiredTransform.gameObject);
            childsOfGameobject.Add(requiredTransform.gameObject);
        }
        return returnIt;
    }
}
