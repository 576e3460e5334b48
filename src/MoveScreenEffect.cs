/*
 * Slides six groups of interface objects into place from fixed off-screen coordinates and back out
 * again, each group along one axis. On enable, setSpecialPossition first places listed objects at
 * given world positions. setFirstPosition then records every object's local position as its rest
 * point, on the first enable only, and moves the active ones off-screen, and a large collider is
 * created as a lock. move tweens each object back with a per-index stagger, and the tween judged
 * to end last removes the lock. DestroyScreen runs moveback, which sends objects out in reverse
 * order at double time scale and sets onFinish when the longest exit ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveScreenEffect : MonoBehaviour {
    /// <summary>
    /// Stagger step in seconds. In move, element i waits (i + 1) * delay, so with 0.1 the third
    /// element (i = 2) starts after 0.3 s. moveback and findMaxTimePlay use the same step.
    /// </summary>
    public float delay = 0.1F;
    /// <summary>
    /// Duration of each tween in seconds, except the LeftBottom entry tweens, which use a fixed 1.5
    /// s.
    /// </summary>
    public float timeRun = 0.5F;

    /// <summary>
    /// Each direction list is read in order. An element's index sets its stagger and indexes the
    /// matching rest-position list filled by setFirstPosition. Elements must be non-null, since the
    /// loops read their transforms without checking.
    /// </summary>
    public List<GameObject> ListObjectMoveDown = new List<GameObject>();
    public List<GameObject> ListObjectMoveUp = new List<GameObject>();
    public List<GameObject> ListObjectMoveLeftTop = new List<GameObject>();
    public List<GameObject> ListObjectMoveLeftBottom = new List<GameObject>();
    public List<GameObject> ListObjectMoveRightTop = new List<GameObject>();
    public List<GameObject> ListObjectMoveRightBottom = new List<GameObject>();
    /// <summary>
    /// Objects found both here and in a direction list are moved to listPositionSpecial at the same
    /// index before rest positions are recorded, so that position becomes where they slide to.
    /// </summary>
    public List<GameObject> ListObjectSpecial = new List<GameObject>();
    [HideInInspector]
    public List<Vector3> listPositionSpecial = new List<Vector3>();
    [HideInInspector]
    public iTween.EaseType moveSpecialType = iTween.EaseType.linear;
    /// <summary>
    /// Rest local positions captured by setFirstPosition, one per element of the same-named object
    /// list, used by move as tween targets.
    /// </summary>
    private List<Vector3> listPositionDown = new List<Vector3>();
    private List<Vector3> listPositionUp = new List<Vector3>();
    private List<Vector3> listPositionLeftTop = new List<Vector3>();
    private List<Vector3> listPositionLeftBottom = new List<Vector3>();
    private List<Vector3> listPositionRightTop = new List<Vector3>();
    private List<Vector3> listPositionRightBottom = new List<Vector3>();
    [HideInInspector]
    public iTween.EaseType moveDownType = iTween.EaseType.linear;
    [HideInInspector]
    public iTween.EaseType moveUpType = iTween.EaseType.linear;
    [HideInInspector]
    public iTween.EaseType moveLeftTopType = iTween.EaseType.linear;
    [HideInInspector]
    public iTween.EaseType moveLeftBottomType = iTween.EaseType.linear;
    [HideInInspector]
    public iTween.EaseType moveRightTopType = iTween.EaseType.linear;
    [HideInInspector]
    public iTween.EaseType moveRightBottomType = iTween.EaseType.linear;
    /// <summary>
    /// Off-screen coordinates, not offsets: entry starts set local x or y to exactly plus or minus
    /// these values. For a Down object resting at (100, 50, 0) with rangeMoveY 500, the start is
    /// (100, 500, 0).
    /// </summary>
    public float rangeMoveX = 1300;
    public float rangeMoveY = 500;
    /// <summary>
    /// When false, OnEnable still hides the objects and creates the lock, but the entry waits for
    /// MoveStart.
    /// </summary>
    public bool isMoveStart = true;
    [HideInInspector]
    public bool onFinish = false;

    /// <summary>
    /// Holder of the blocking collider; it exists from OnEnable until destroyLockScreen runs.
    /// </summary>
    GameObject lockScreen;

    /// <summary>
    /// Length of the longest direction list. move treats index max - 1 as the element that finishes
    /// the entry.
    /// </summary>
    int max;

    /// <summary>
    /// Set true by destroyLockScreen once the entry is done.
    /// </summary>
    public bool EndMove = false;
    /// <summary>
    /// Running maximum exit time that findMaxTimePlay compares against and raises; it starts at 0.
    /// </summary>
    float timePlay = 0;

    void Awake() { }

    void Start() { }

    // Update is called once per frame
    void Update() { }

    void OnEnable() {
        // Special positions are applied before setFirstPosition so they are captured as rest
        // points. Swapping these calls would make those objects return to their old places.
        setSpecialPossition();

        setFirstPosition();

        // Example: list counts 3, 5 and 2 give max 5, so only index 4 of a five-element list ends
        // the entry lock. With every list empty, max is 0, no index matches, and the lock is only
        // removed by the next enable.
        max = ListObjectMoveDown.Count;
        if (max < ListObjectMoveUp.Count)
            max = ListObjectMoveUp.Count;
        if (max < ListObjectMoveLeftTop.Count)
            max = ListObjectMoveLeftTop.Count;
        if (max < ListObjectMoveRightTop.Count)
            max = ListObjectMoveRightTop.Count;
        if (max < ListObjectMoveRightBottom.Count)
            max = ListObjectMoveRightBottom.Count;
        if (max < ListObjectMoveLeftBottom.Count)
            max = ListObjectMoveLeftBottom.Count;

        // Removes a lock left from an earlier enable, so re-enabling mid-animation does not stack
        // colliders.
        if (lockScreen != null)
            Destroy(lockScreen);

        lockScreen = new GameObject();
        BoxCollider b = lockScreen.AddComponent<BoxCollider>();
        // The collider spans 2000 by 2000 units in x and y, is parented to this object and sits at
        // world position (0, 0, 5).
        b.size = new Vector3(2000, 2000, 1);

        lockScreen.transform.parent = gameObject.transform;
        lockScreen.transform.position = new Vector3(0, 0, 5);
        onFinish = false;

        if (SoundManager.Instance != null)
            SoundManager.Instance.screen();
        
        // With isMoveStart true, the entry starts in the same frame the objects were moved
        // off-screen.
        if(isMoveStart) move();
    }

    /// <summary>
    /// Starts the exit animation and does not destroy anything itself; onFinish turns true when the
    /// longest exit ends.
    /// </summary>
    public void DestroyScreen() {
        moveback();
    }

    /// <summary>
    /// Starts the entry for a screen with isMoveStart false. setFirstPosition must already have
    /// run, which OnEnable does.
    /// </summary>
    public void MoveStart() {
        move();
    }

    /// <summary>
    /// Stands in for the oncomplete callback when the finishing element is inactive and gets no
    /// tween. It waits the timeRun + (i + 1) * delay the tween would take, e.g. 0.5 + 5 * 0.1 = 1.0
    /// s for i = 4.
    /// </summary>
    IEnumerator waittocall(float time) {
        yield return new WaitForSeconds(time);
        destroyLockScreen();
    }

    /// <summary>
    /// For each special object, searches every direction list by reference and moves each match to
    /// world position listPositionSpecial[i]. Objects in no direction list are not moved.
    /// </summary>
    public void setSpecialPossition() {
        for (int i = 0; i < ListObjectSpecial.Count; i++) {
            for (int j = 0; j < ListObjectMoveDown.Count; j++)
                if (ListObjectSpecial[i] == ListObjectMoveDown[j])
                    ListObjectMoveDown[j].transform.position = listPositionSpecial[i];

            for (int j = 0; j < ListObjectMoveUp.Count; j++)
                if (ListObjectSpecial[i] == ListObjectMoveUp[j])
                    ListObjectMoveUp[j].transform.position = listPositionSpecial[i];

            for (int j = 0; j < ListObjectMoveLeftTop.Count; j++)
                if (ListObjectSpecial[i] == ListObjectMoveLeftTop[j])
                    ListObjectMoveLeftTop[j].transform.position = listPositionSpecial[i];

            for (int j = 0; j < ListObjectMoveLeftBottom.Count; j++)
                if (ListObjectSpecial[i] == ListObjectMoveLeftBottom[j])
                    ListObjectMoveLeftBottom[j].transform.position = listPositionSpecial[i];

            for (int j = 0; j < ListObjectMoveRightTop.Count; j++)
                if (ListObjectSpecial[i] == ListObjectMoveRightTop[j])
                    ListObjectMoveRightTop[j].transform.position = listPositionSpecial[i];

            for (int j = 0; j < ListObjectMoveRightBottom.Count; j++)
                if (ListObjectSpecial[i] == ListObjectMoveRightBottom[j])
                    ListObjectMoveRightBottom[j].transform.position = listPositionSpecial[i];
        }
    }

    /// <summary>
    /// Records each element's rest position the first time it is seen; later calls keep it, so an
    /// element moved off-screen by an exit or caught mid-tween still slides back to its place.
    /// </summary>
    public void setFirstPosition() {
        onFinish = false;

        //tạo vị trí xuất phát
        if (ListObjectMoveDown != null && ListObjectMoveDown.Count > 0) {
            // Down objects start at y = +rangeMoveY and drop into place.
            for (int i = 0; i < ListObjectMoveDown.Count; i++) {
                // A rest position is recorded once for every element, active or not, to keep indices
                // aligned with the object list; a later enable finds it where the last exit left it.
                if (listPositionDown.Count == i)
                    listPositionDown.Add(ListObjectMoveDown[i].transform.localPosition);
                Vector3 vt = listPositionDown[i];
				// Inactive objects stay at their rest point; move also skips them, so they need no
				// start position.
				if (ListObjectMoveDown [i].gameObject.activeSelf)
					ListObjectMoveDown [i].transform.localPosition = new Vector3 (vt.x, rangeMoveY, vt.z);
            }
        }

        // Up objects start at y = -rangeMoveY, below their rest point, and rise into place.
        if (ListObjectMoveUp != null && ListObjectMoveUp.Count > 0) {
            for (int i = 0; i < ListObjectMoveUp.Count; i++) {
                if (listPositionUp.Count == i)
                    listPositionUp.Add(ListObjectMoveUp[i].transform.localPosition);
                Vector3 vt = listPositionUp[i];
				if (ListObjectMoveUp [i].gameObject.activeSelf)
					ListObjectMoveUp [i].transform.localPosition = new Vector3 (vt.x, -rangeMoveY, vt.z);
            }
        }

        // Left groups start at x = +rangeMoveX and travel leftward into place; right groups start
        // at -rangeMoveX and travel rightward.
        if (ListObjectMoveLeftTop != null && ListObjectMoveLeftTop.Count > 0) {
            for (int i = 0; i < ListObjectMoveLeftTop.Count; i++) {
                if (listPositionLeftTop.Count == i)
                    listPositionLeftTop.Add(ListObjectMoveLeftTop[i].transform.localPosition);
                Vector3 vt = listPositionLeftTop[i];
				if (ListObjectMoveLeftTop [i].gameObject.activeSelf)
					ListObjectMoveLeftTop [i].transform.localPosition = new Vector3 (rangeMoveX, vt.y, vt.z);
            }
        }

        if (ListObjectMoveLeftBottom != null && ListObjectMoveLeftBottom.Count > 0) {
            for (int i = 0; i < ListObjectMoveLeftBottom.Count; i++) {
                if (listPositionLeftBottom.Count == i)
                    listPositionLeftBottom.Add(ListObjectMoveLeftBottom[i].transform.localPosition);
                Vector3 vt = listPositionLeftBottom[i];
				if (ListObjectMoveLeftBottom [i].gameObject.activeSelf)
					ListObjectMoveLeftBottom [i].transform.localPosition = new Vector3 (rangeMoveX, vt.y, vt.z);
            }
        }

        if (ListObjectMoveRightTop != null && ListObjectMoveRightTop.Count > 0) {
            for (int i = 0; i < ListObjectMoveRightTop.Count; i++) {
                if (listPositionRightTop.Count == i)
                    listPositionRightTop.Add(ListObjectMoveRightTop[i].transform.localPosition);
                Vector3 vt = listPositionRightTop[i];
				if (ListObjectMoveRightTop [i].gameObject.activeSelf)
					ListObjectMoveRightTop [i].transform.localPosition = new Vector3 (-rangeMoveX, vt.y, vt.z);
            }
        }

        if (ListObjectMoveRightBottom != null && ListObjectMoveRightBottom.Count > 0) {
            for (int i = 0; i < ListObjectMoveRightBottom.Count; i++) {
                if (listPositionRightBottom.Count == i)
                    listPositionRightBottom.Add(ListObjectMoveRightBottom[i].transform.localPosition);
                Vector3 vt = listPositionRightBottom[i];
				if (ListObjectMoveRightBottom [i].gameObject.activeSelf)
					ListObjectMoveRightBottom [i].transform.localPosition = new Vector3 (-rangeMoveX, vt.y, vt.z);
            }
        }
    }

    /// <summary>
    /// Tweens each active element to its recorded rest position in local coordinates. iTween calls
    /// oncomplete methods by name on oncompletetarget, so destroyLockScreen and setFinish must keep
    /// their names.
    /// </summary>
    void move() {
        if (ListObjectMoveDown != null && ListObjectMoveDown.Count > 0) {
            for (int i = 0; i < ListObjectMoveDown.Count; i++) {
                // Only the element at index max - 1 carries the callback; it has the largest
                // stagger of the delayed lists, max * delay. Every list long enough to reach that
                // index adds its own callback, and destroyLockScreen checks for null, so repeated
                // calls only set EndMove again.
                if (i == max - 1) {
                    if (ListObjectMoveDown[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveDown[i], iTween.Hash("position", listPositionDown[i], "time", timeRun, "delay", (i + 1) * delay, "islocal", true, "oncomplete", "destroyLockScreen", "oncompletetarget", gameObject, "easeType", moveDownType));
                    } else
                        StartCoroutine(waittocall(timeRun + (i + 1) * delay));
                } else {
                    if (ListObjectMoveDown[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveDown[i], iTween.Hash("position", listPositionDown[i], "time", timeRun, "delay", (i + 1) * delay, "islocal", true, "easeType", moveDownType));
                    }
                }                
            }
        }

        if (ListObjectMoveUp != null && ListObjectMoveUp.Count > 0) {
            for (int i = 0; i < ListObjectMoveUp.Count; i++) {
                if (i == max - 1) {
                    if (ListObjectMoveUp[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveUp[i], iTween.Hash("position", listPositionUp[i], "time", timeRun, "delay", (i + 1) * delay, "islocal", true, "oncomplete", "destroyLockScreen", "oncompletetarget", gameObject, "easeType", moveUpType));
                    } else
                        StartCoroutine(waittocall(timeRun + (i + 1) * delay));
                } else {
                    if (ListObjectMoveUp[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveUp[i], iTween.Hash("position", listPositionUp[i], "time", timeRun, "delay", (i + 1) * delay, "islocal", true, "easeType", moveUpType));
                    }
                }
            }
        }

        if (ListObjectMoveLeftTop != null && ListObjectMoveLeftTop.Count > 0) {
            for (int i = 0; i < ListObjectMoveLeftTop.Count; i++) {
                if (i == max - 1) {
                    if (ListObjectMoveLeftTop[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveLeftTop[i], iTween.Hash("position", listPositionLeftTop[i], "time", timeRun, "delay", (i + 1) * delay, "islocal", true, "oncomplete", "destroyLockScreen", "oncompletetarget", gameObject, "easeType", moveLeftTopType));
                    } else
                        StartCoroutine(waittocall(timeRun + (i + 1) * delay));
                } else {
                    if (ListObjectMoveLeftTop[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveLeftTop[i], iTween.Hash("position", listPositionLeftTop[i], "time", timeRun, "delay", (i + 1) * delay, "islocal", true, "easeType", moveLeftTopType));
                    }
                }
            }
        }

        if (ListObjectMoveLeftBottom != null && ListObjectMoveLeftBottom.Count > 0) {
            for (int i = 0; i < ListObjectMoveLeftBottom.Count; i++) {
                if (i == max - 1) {
                    if (ListObjectMoveLeftBottom[i].activeSelf) {
                        // LeftBottom entry tweens use a fixed 1.5 s and no delay, so all its
                        // elements move together regardless of timeRun.
                        iTween.MoveTo(ListObjectMoveLeftBottom[i], iTween.Hash("position", listPositionLeftBottom[i], "time", 1.5F, "islocal", true, "oncomplete", "destroyLockScreen", "oncompletetarget", gameObject, "easeType", moveLeftBottomType));
                    } else
                        StartCoroutine(waittocall(timeRun + (i + 1) * delay));
                } else {
                    if (ListObjectMoveLeftBottom[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveLeftBottom[i], iTween.Hash("position", listPositionLeftBottom[i], "time", 1.5F, "islocal", true, "easeType", moveLeftBottomType));
                    }
                }
            }
        }

        if (ListObjectMoveRightTop != null && ListObjectMoveRightTop.Count > 0) {
            for (int i = 0; i < ListObjectMoveRightTop.Count; i++) {
                if (i == max - 1) {
                    if (ListObjectMoveRightTop[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveRightTop[i], iTween.Hash("position", listPositionRightTop[i], "time", timeRun, "delay", (i + 1) * delay, "islocal", true, "oncomplete", "destroyLockScreen", "oncompletetarget", gameObject, "easeType", moveRightTopType));
                    } else
                        StartCoroutine(waittocall(timeRun + (i + 1) * delay));
                } else {
                    if (ListObjectMoveRightTop[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveRightTop[i], iTween.Hash("position", listPositionRightTop[i], "time", timeRun, "delay", (i + 1) * delay, "islocal", true, "easeType", moveRightTopType));
                    }
                }
            }
        }

        if (ListObjectMoveRightBottom != null && ListObjectMoveRightBottom.Count > 0) {
            for (int i = 0; i < ListObjectMoveRightBottom.Count; i++) {
                if (i == max - 1) {
                    if (ListObjectMoveRightBottom[i].activeSelf) {
                        // RightBottom entry tweens have no delay, so its elements move together
                        // over timeRun.
                        iTween.MoveTo(ListObjectMoveRightBottom[i], iTween.Hash("position", listPositionRightBottom[i], "time", timeRun, "islocal", true, "easeType", moveRightBottomType));
                        StartCoroutine(waittocall(timeRun + (i + 1) * delay));
                    } else
                        StartCoroutine(waittocall(timeRun + (i + 1) * delay));
                } else {
                    if (ListObjectMoveRightBottom[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveRightBottom[i], iTween.Hash("position", listPositionRightBottom[i], "time", timeRun, "islocal", true, "easeType", moveRightBottomType));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Target of the entry oncomplete callbacks and of waittocall; removing the lock ends the touch
    /// block.
    /// </summary>
    void destroyLockScreen() {
        if (lockScreen != null)
            Destroy(lockScreen);
        EndMove = true;
    }

    /// <summary>
    /// Sends every group back to the off-screen coordinate it entered from, tweening only x or y so
    /// the other axes keep their values. Elements leave in reverse: element i waits (Count - i + 1)
    /// * delay, so with Count 3 and delay 0.1 the last element leaves at 0.2 s and element 0 at 0.4
    /// s.
    /// </summary>
    void moveback() {
        // s names the list whose element 0 ends last (1 Down, 2 Up, 3 LeftTop, 4 LeftBottom, 5
        // RightTop, 6 RightBottom); only that element gets setFinish.
        int s = findMaxTimePlay();

        //move down obj ->+r
        if (ListObjectMoveDown != null && ListObjectMoveDown.Count > 0) {
            int MajorIndex = ListObjectMoveDown.Count;
            for (int i = ListObjectMoveDown.Count - 1; i >= 0; i--) {
                if (i == 0 && s == 1) {
                    // Time.timeScale 2 doubles scaled time. iTween and WaitForSeconds run on
                    // scaled time by default, so the exit plays at twice real speed, and the whole
                    // game stays sped up until setFinish sets the scale back to 1.
                    Time.timeScale = 2;
                    if (ListObjectMoveDown[i].activeSelf) {
                    } else
                        StartCoroutine(callSetfinish(timeRun + (MajorIndex - i + 1) * delay));
                    iTween.MoveTo(ListObjectMoveDown[i], iTween.Hash("y", rangeMoveY, "time", timeRun, "delay", (MajorIndex - i + 1) * delay, "islocal", true, "oncomplete", "setFinish", "oncompletetarget", gameObject, "easeType", iTween.EaseType.linear));
                } else {
                    if (ListObjectMoveDown[i].activeSelf) {
                    }
                    iTween.MoveTo(ListObjectMoveDown[i], iTween.Hash("y", rangeMoveY, "time", timeRun, "delay", (MajorIndex - i + 1) * delay, "islocal", true, "easeType", iTween.EaseType.linear));
                }
            }
        }

        //move up -> -
        if (ListObjectMoveUp != null && ListObjectMoveUp.Count > 0) {
            int MajorIndex = ListObjectMoveUp.Count;
            for (int i = ListObjectMoveUp.Count - 1; i >= 0; i--) {
                if (i == 0 && s == 2) {
                    Time.timeScale = 2;
                    if (ListObjectMoveUp[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveUp[i], iTween.Hash("y", -rangeMoveY, "time", timeRun, "delay", (MajorIndex - i + 1) * delay, "islocal", true, "oncomplete", "setFinish", "oncompletetarget", gameObject, "easeType", iTween.EaseType.linear));
                    } else {
                        StartCoroutine(callSetfinish(timeRun + (MajorIndex - i + 1) * delay));
                    }
                } else {
                    if (ListObjectMoveUp[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveUp[i], iTween.Hash("y", -rangeMoveY, "time", timeRun, "delay", (MajorIndex - i + 1) * delay, "islocal", true, "easeType", iTween.EaseType.linear));
                    } else {
                    }
                }
            }
        }

        //move leftTop -> +r    
        if (ListObjectMoveLeftTop != null && ListObjectMoveLeftTop.Count > 0) {
            int MajorIndex = ListObjectMoveLeftTop.Count;
            for (int i = ListObjectMoveLeftTop.Count - 1; i >= 0; i--) {
                if (i == 0 && s == 3) {
                    Time.timeScale = 2;
                    if (ListObjectMoveLeftTop[i].activeSelf) {
                    } else
                        StartCoroutine(callSetfinish(timeRun + (MajorIndex - i + 1) * delay));
                    iTween.MoveTo(ListObjectMoveLeftTop[i], iTween.Hash("x", rangeMoveX, "time", timeRun, "delay", (MajorIndex - i + 1) * delay, "islocal", true, "oncomplete", "setFinish", "oncompletetarget", gameObject, "easeType", iTween.EaseType.linear));
                    
                } else {
                    if (ListObjectMoveLeftTop[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveLeftTop[i], iTween.Hash("x", rangeMoveX, "time", timeRun,"delay", (MajorIndex - i + 1) * delay, "islocal", true, "easeType", iTween.EaseType.linear));
                    }
                }
            }
        }

        //move leftBottom -> + s
        if (ListObjectMoveLeftBottom != null && ListObjectMoveLeftBottom.Count > 0) {
            int MajorIndex = ListObjectMoveLeftBottom.Count;
            for (int i = ListObjectMoveLeftBottom.Count - 1; i >= 0; i--) {
                if (i == 0 && s == 4) {
                    Time.timeScale = 2;
                    if (ListObjectMoveLeftBottom[i].activeSelf) {
                        // LeftBottom and RightBottom exits have no delay, matching
                        // findMaxTimePlay, which counts only timeRun for these lists.
                        iTween.MoveTo(ListObjectMoveLeftBottom[i], iTween.Hash("x", rangeMoveX, "time", timeRun, "islocal", true, "oncomplete", "setFinish", "oncompletetarget", gameObject, "easeType", iTween.EaseType.linear));
                    } else {
                        StartCoroutine(callSetfinish(timeRun + (MajorIndex - i + 1) * delay));
                    }
                } else {
                    if (ListObjectMoveLeftBottom[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveLeftBottom[i], iTween.Hash("x", rangeMoveX, "time", timeRun, "islocal", true, "easeType", iTween.EaseType.linear));
                    } else {
                    }
                }
            }
        }

        //move rigtTop obj -> - r   
        if (ListObjectMoveRightTop != null && ListObjectMoveRightTop.Count > 0) {
            int MajorIndex = ListObjectMoveRightTop.Count;
            for (int i = ListObjectMoveRightTop.Count - 1; i >= 0; i--) {
                if (i == 0 && s == 5) {
                    Time.timeScale = 2;
                    if (ListObjectMoveRightTop[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveRightTop[i], iTween.Hash("x", -rangeMoveX, "time", timeRun, "delay", (MajorIndex - i + 1) * delay, "islocal", true, "oncomplete", "setFinish", "oncompletetarget", gameObject, "easeType", iTween.EaseType.linear));
                    } else {
                        StartCoroutine(callSetfinish(timeRun + (MajorIndex - i + 1) * delay));
                    }
                } else {
                    if (ListObjectMoveRightTop[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveRightTop[i], iTween.Hash("x", -rangeMoveX, "time", timeRun, "delay", (MajorIndex - i + 1) * delay, "islocal", true, "easeType", iTween.EaseType.linear));
                    } else {
                    }
                }
            }
        }

        //move rigtBottom obj -> - s   
        if (ListObjectMoveRightBottom != null && ListObjectMoveRightBottom.Count > 0) {
            int MajorIndex = ListObjectMoveRightBottom.Count;
            for (int i = ListObjectMoveRightBottom.Count - 1; i >= 0; i--) {
                if (i == 0 && s == 6) {
                    Time.timeScale = 2;
                    if (ListObjectMoveRightBottom[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveRightBottom[i], iTween.Hash("x", -rangeMoveX, "time", timeRun, "islocal", true, "oncomplete", "setFinish", "oncompletetarget", gameObject, "easeType", iTween.EaseType.linear));
                    } else {
                        StartCoroutine(callSetfinish(timeRun + (MajorIndex - i + 1) * delay));
                    }
                } else {
                    if (ListObjectMoveRightBottom[i].activeSelf) {
                        iTween.MoveTo(ListObjectMoveRightBottom[i], iTween.Hash("x", -rangeMoveX, "time", timeRun, "islocal", true, "easeType", iTween.EaseType.linear));
                    } else {
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stands in for setFinish's oncomplete when the carrying element is inactive, waiting its
    /// stagger plus timeRun in scaled time.
    /// </summary>
    IEnumerator callSetfinish(float time) {
        yield return new WaitForSeconds(time);
        setFinish();
    }

    /// <summary>
    /// Ends the exit: restores normal time scale and raises onFinish.
    /// </summary>
    void setFinish() {
        Time.timeScale = 1;
        onFinish = true;
    }

    /// <summary>
    /// Returns the code of the list whose slowest exit element takes longest and stores that time
    /// in timePlay. For delayed lists the slowest is element 0, at timeRun + (Count + 1) * delay.
    /// With timeRun 0.5 and delay 0.1, a 2-element Down list gives 0.8 and a 4-element Up list 1.0,
    /// so s = 2. The strict &gt; keeps the earlier list on ties, and with every list empty s is 0
    /// and no element gets setFinish.
    /// </summary>
    int findMaxTimePlay() {
        int s = 0;
        timePlay = 0;
        //move down obj ->+r
        if (ListObjectMoveDown != null && ListObjectMoveDown.Count > 0) {
            int MajorIndex = ListObjectMoveDown.Count;
            for (int i = ListObjectMoveDown.Count - 1; i >= 0; i--) {
                if (timeRun + (MajorIndex - i + 1) * delay > timePlay) {
                    timePlay = timeRun + (MajorIndex - i + 1) * delay;
                    s = 1;
                }
            }
        }

        if (ListObjectMoveUp != null && ListObjectMoveUp.Count > 0) {
            int MajorIndex = ListObjectMoveUp.Count;
            for (int i = ListObjectMoveUp.Count - 1; i >= 0; i--) {
                if (timeRun + (MajorIndex - i + 1) * delay > timePlay) {
                    timePlay = timeRun + (MajorIndex - i + 1) * delay;
                    s = 2;
                }
            }
        }

        if (ListObjectMoveLeftTop != null && ListObjectMoveLeftTop.Count > 0) {
            int MajorIndex = ListObjectMoveLeftTop.Count;
            for (int i = ListObjectMoveLeftTop.Count - 1; i >= 0; i--) {
                if (timeRun + (MajorIndex - i + 1) * delay > timePlay) {
                    timePlay = timeRun + (MajorIndex - i + 1) * delay;
                    s = 3;
                }
            }
        }

        if (ListObjectMoveLeftBottom != null && ListObjectMoveLeftBottom.Count > 0) {
            int MajorIndex = ListObjectMoveLeftBottom.Count;
            for (int i = ListObjectMoveLeftBottom.Count - 1; i >= 0; i--) {
                // Only timeRun counts here, as the LeftBottom exit tweens have no delay.
                if (timeRun > timePlay) {
                    timePlay = timeRun;
                    s = 4;

                }
            }
        }

        if (ListObjectMoveRightTop != null && ListObjectMoveRightTop.Count > 0) {
            int MajorIndex = ListObjectMoveRightTop.Count;
            for (int i = ListObjectMoveRightTop.Count - 1; i >= 0; i--) {
                if (timeRun + (MajorIndex - i + 1) * delay > timePlay) {
                    timePlay = timeRun + (MajorIndex - i + 1) * delay;
                    s = 5;
                }
            }
        }

        if (ListObjectMoveRightBottom != null && ListObjectMoveRightBottom.Count > 0) {
            int MajorIndex = ListObjectMoveRightBottom.Count;
            for (int i = ListObjectMoveRightBottom.Count - 1; i >= 0; i--) {
                if (timeRun > timePlay) {
                    timePlay = timeRun;
                    s = 6;
                }
            }
        }

        return s;
    }
}
