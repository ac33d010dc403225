/*
 * Turns a single-finger drag on walkable ground into a route that the player walks along. While
 * the button is held, drag distance is summed and points are queued in tPath. Now and then the
 * newest point is moved into Path, and the GetFinalPath coroutine rebuilds Path one segment at a
 * time, asking the Seeker for a detour where a linecast is blocked. UpdateDrawPath draws a
 * smoothed line from the stored route to the finger and moves CamTarget there for the camera to
 * follow. LateUpdate runs two frame timers that slow time just after a press and restore it after
 * release.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LineDrawer : MonoBehaviour
{
    /// <summary>
    /// Drag distance since the last raw point was queued; a point is added each time it reaches 0.3
    /// units.
    /// </summary>
    private float rawPointDragDistance;
    /// <summary>
    /// Drag distance since the last snapped point; at 1.75 units it adds a point and restarts
    /// GetFinalPath.
    /// </summary>
    private float snapPointDragDistance;
    /// <summary>
    /// Frame countdowns decremented in LateUpdate; GetPath sets them on press (slow) and on release
    /// (fast).
    /// </summary>
    private int HoldTimerFast;
    private int HoldTimerSlow;
    private LineRenderer lineRenderer;
    /// <summary>
    /// Starts far from any real point; Awake replaces it with the start position before the first
    /// drag distance is measured.
    /// </summary>
    private Vector3 lastPos = Vector3.one * float.MaxValue;
    private Camera thisCamera;
    [HideInInspector]
    public Transform CamTarget;
    public bool isDrawing;
    public List<Vector3> Path = new List<Vector3>();
    /// <summary>
    /// Points queued while dragging; GetFinalPath moves only the last one into Path and then clears
    /// the list.
    /// </summary>
    private List<Vector3> tPath = new List<Vector3>();
    private List<Vector3> vPath = new List<Vector3>();
    private Seeker PathSeeker;
    /// <summary>
    /// Filled by PathComplete and read by GetFinalPath once SearchingPath drops to false.
    /// </summary>
    private IEnumerable<Vector3> CalculatedPath;
    private bool SearchingPath;
    private bool SearchFailed;
    private float delay;
    private List<GameObject> DebugCubes = new List<GameObject>();
    /// <summary>
    /// Compared with a squared distance, so 3 means a new point must be about 1.73 units past the
    /// last Path point.
    /// </summary>
    private float lockThreshold = 3f;
    /// <summary>
    /// Together with buttomy, marks a bottom-right screen area where a press does not start a
    /// route.
    /// </summary>
    private float buttomx;
    private float buttomy;

    private void Awake()
    {
        // Screen y is measured from the bottom, so this zone is the right half of the lowest 1/5.3
        // of the screen.
        buttomx = (float)Screen.width / 2f;
        buttomy = (float)Screen.height / 5.3f;
        thisCamera = LevelScript.Instance.mainCamTrans.GetComponent<Camera>();
        // The line renderer lives on CamTarget, so the camera target and the drawn line share one
        // object; its renderer stays hidden until a drag starts.
        CamTarget = Instantiate(Resources.Load("Effects/TargetPrefab") as GameObject).transform;
        CamTarget.GetComponent<Renderer>().enabled = false;
        lineRenderer = CamTarget.gameObject.AddComponent<LineRenderer>();
        lineRenderer.material = Resources.Load("Effects/LineDrawSolidMat") as Material;
        lineRenderer.SetWidth(0.5f, 0.7f);
        GameObject gameObject = GameObject.FindGameObjectWithTag("StartPoint");
        // Both lastPos and CamTarget begin one unit above the object tagged StartPoint; Awake
        // needs that object and LevelScript.Instance to exist.
        this.lastPos = gameObject.transform.position + Vector3.up;
        CamTarget.position = gameObject.transform.position + Vector3.up;
        CamTarget.rotation = gameObject.transform.rotation;
        LevelScript.Instance.mainCamRootTrans.GetComponent<CameraController>().SetTarget(CamTarget);
        PathSeeker = this.gameObject.AddComponent<Seeker>();
        PathSeeker.removeFirst = true;
    }

    /// <summary>
    /// Uses the same early-out gates as Update, so the timers pause whenever input is blocked.
    /// </summary>
    private void LateUpdate()
    {
        if (csGameManager.Player == null) return;
        if (csGameManager.Player.HasDied) return;
        if (csGameManager.ModalScreenIsActive) return;
        if (!csGameManager.GameplayActive) return;
        if (Input.touchCount >= 2) return;
        if (csGameManager.LevelFadeAlpha > 0f) return;

        if (csGameManager.CurrentChapter > 0)
        {
            Rect screenPosition = HUD.Pause.ScreenPosition;
            // GUI rectangles use a top-left origin, so the mouse y is flipped before the hit test.
            if (screenPosition.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) return;
        }

        if (csGameManager.CurrentChapter == 0)
        {
            if (SelectController.ControlSelectionActive) return;

            Rect screenPosition2 = PrologueHUD.Pause.ScreenPosition;
            if (screenPosition2.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) return;
        }

        // On press HoldTimerSlow is 4: this frame makes it 3, the next frame 2 (time slows to
        // 0.01), and two frames later 0, when the camera switches to CamTarget.
        if (this.HoldTimerSlow > 0)
        {
            this.HoldTimerSlow--;
            if (this.HoldTimerSlow == 2) Time.timeScale = 0.01f;

            if (this.HoldTimerSlow == 0) csGameManager.CameraController.SetTarget(CamTarget);
        }

        if (this.HoldTimerFast > 0)
        {
            this.HoldTimerFast--;
            // After release HoldTimerFast is 2, so normal time returns on the second LateUpdate.
            if (HoldTimerFast == 0) Time.timeScale = csGameManager.GameTimeScale;
        }
    }

    private void Update()
    {
        if (csGameManager.Player == null) return;
        if (csGameManager.Player.HasDied) return;
        if (csGameManager.ModalScreenIsActive) return;
        if (!csGameManager.GameplayActive) return;
        if (Input.touchCount >= 2) return;
        if (csGameManager.LevelFadeAlpha > 0f) return;

        if (csGameManager.CurrentChapter > 0)
        {
            Rect screenPosition = HUD.Pause.ScreenPosition;
            if (screenPosition.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) return;
        }

        if (csGameManager.CurrentChapter == 0)
        {
            if (SelectController.ControlSelectionActive) return;

            Rect screenPosition2 = PrologueHUD.Pause.ScreenPosition;
            if (screenPosition2.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) return;
        }

        if (Input.touchCount < 2)
        {
            // Input is ignored until 0.2 seconds of scaled time have passed through these gates.
            if (delay < 0.2f)
            {
                delay += Time.deltaTime;
                return;
            }

            GetPath();
        }
        else
        {
            delay = 0f;
            PathReleased();
        }
    }

    /// <summary>
    /// One call per frame moves through three states: a press starts a route, a held drag extends
    /// it, and the first frame without the button finishes it.
    /// </summary>
    private void GetPath()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (Input.mousePosition.y < buttomy  && Input.mousePosition.x > buttomx && xmGameData.selectChapterNum > 0)
            {
                return;
            }

            // A new press throws away the old route and starts Path at the player, who is told to
            // stand where they are.
            tPath.Clear();
            vPath.Clear();
            Path.Clear();
            Path.Add(csGameManager.Player.CachedTransform.position);
            if (csGameManager.Player != null)
            {
                csGameManager.Player.OnLastNode = false;
                csGameManager.Player.SetDestination(csGameManager.Player.CachedTransform.position);
            }
            HoldTimerSlow = 4;
            HoldTimerFast = 0;
            isDrawing = true;
            rawPointDragDistance = 0f;
            snapPointDragDistance = 0f;
            CamTarget.GetComponent<Renderer>().enabled = true;
            // A new press also clears the pathfinder's LastValidNode.
            AstarPath.LastValidNode = null;
        }
        if (Input.GetMouseButton(0) && isDrawing)
        {
            Ray cursor = thisCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            int layerMask = 256;
            // The ray must hit an object named "Pathfinding" within the mask and within 150 units;
            // touches anywhere else add nothing.
            if (Physics.Raycast(cursor, out hitInfo, 150f, layerMask) && hitInfo.collider.gameObject.name == "Pathfinding")
            {
                Vector3 currentTouchLocation = hitInfo.point;
                // The hit point is lifted 0.1 units.
                currentTouchLocation.y += 0.1f;
                if (Path == null) Path = new List<Vector3>();
                float dist = Vector3.Distance(this.lastPos, currentTouchLocation);
                rawPointDragDistance += dist;
                snapPointDragDistance += dist;
                // Example at 0.2 units per frame: rawPointDragDistance reaches 0.4 on frame 2 and queues a raw
                // point, and snapPointDragDistance reaches 1.8 on frame 9 and queues a snapped point instead.
                if (snapPointDragDistance >= 1.75f)
                {
                    snapPointDragDistance = 0f;
                    Vector3 temp = GetPointOnPath(currentTouchLocation);
                    // Outside chapter 6, route heights are flattened to 1; chapter 6 keeps the
                    // ground height.
                    if (csGameManager.CurrentChapter != 6) temp.y = 1f;
                    tPath.Add(temp);

                    // Only one rebuild runs at a time; a newer request stops the previous
                    // coroutine partway through.
                    this.StopAllCoroutines();
                    StartCoroutine("GetFinalPath", false);
                }
                else if (rawPointDragDistance >= 0.3f)
                {
                    rawPointDragDistance = 0f;
                    if (csGameManager.CurrentChapter != 6)
                        tPath.Add(new Vector3(currentTouchLocation.x, 1f, currentTouchLocation.z));
                    else 
                        tPath.Add(new Vector3(currentTouchLocation.x, currentTouchLocation.y, currentTouchLocation.z));
                }

                lastPos = currentTouchLocation;
                UpdateDrawPath();
            }
        }
        else
        {
            rawPointDragDistance = 0f;
            snapPointDragDistance = 0;
            if (isDrawing)
            {
                // On release the last finger position is snapped and queued, and a final rebuild
                // runs with isFinal set.
                Vector3 temp = GetPointOnPath(lastPos);
                if (csGameManager.CurrentChapter != 6) temp.y = 1f;
                tPath.Add(temp);
                this.StopAllCoroutines();
                StartCoroutine("GetFinalPath", true);

                isDrawing = false;
                HoldTimerFast = 2;
                HoldTimerSlow = 0;
                if (csGameManager.Player != null)
                {
                    csGameManager.Player.CurrentLinePathIndex = 0;
                    // Path[0] is read right after StartCoroutine, when GetFinalPath has run only
                    // up to its first yield.
                    if (Path.Count > 0) csGameManager.Player.SetDestination(Path[0]);
                }
                csGameManager.CameraController.SetTarget(csGameManager.Player.CachedTransform);
            }
        }
    }

    /// <summary>
    /// Drops the route without walking it and restores the game time scale.
    /// </summary>
    private void PathReleased()
    {
        if (isDrawing)
        {
            isDrawing = false;
            Path.Clear();
            Time.timeScale = csGameManager.GameTimeScale;
        }
    }

    private void MakeDebugCubes(List<Vector3> path)
    {
        foreach (GameObject DebugCube in DebugCubes)
        {
            Destroy(DebugCube);
        }
        DebugCubes.Clear();

        foreach (Vector3 point in path)
        {
            GameObject DebugCube = GameObject.CreatePrimitive(PrimitiveType.Cube);
            DebugCube.transform.position = point;
            DebugCubes.Add(DebugCube);
        }
    }

    /// <summary>
    /// Checks each waypoint after the first with four downward rays, one unit to each side; if any
    /// ray misses, the waypoint is moved to the nearest node.
    /// </summary>
    private void RemoveInvalidWaypoints()
    {
        int layerMask = 256;

        for (int i = 1; i < Path.Count; i++)
        {
            if (!Physics.Raycast(Path[i] + Vector3.up * 5f + Vector3.right * 1f, Vector3.down, 10f, layerMask) ||
                !Physics.Raycast(Path[i] + Vector3.up * 5f - Vector3.right * 1f, Vector3.down, 10f, layerMask) ||
                !Physics.Raycast(Path[i] + Vector3.up * 5f + Vector3.back * 1f, Vector3.down, 10f, layerMask) ||
                !Physics.Raycast(Path[i] + Vector3.up * 5f - Vector3.back * 1f, Vector3.down, 10f, layerMask))
            {
                AstarClasses.Int3 localPosition = AstarPath.ToLocal(Path[i]);
                AstarClasses.Node node = AstarPath.GetNode(localPosition);
                Path[i] = AstarPath.GetNearest(node, true).vectorPos;
            }
        }
    }

    /// <summary>
    /// Casts four downward rays offset one unit in x and z; if any hits the mask, the point is
    /// replaced by the nearest node's position, otherwise it is returned as is.
    /// </summary>
    private Vector3 GetPointOnPath(Vector3 point)
    {
        // Move a waypoint from collision to onto our navigation path
        int layerMask = 256;
        if (Physics.Raycast(point + Vector3.up * 5f + Vector3.right * 1f, Vector3.down, 10f, layerMask) ||
            Physics.Raycast(point + Vector3.up * 5f - Vector3.right * 1f, Vector3.down, 10f, layerMask) ||
            Physics.Raycast(point + Vector3.up * 5f + Vector3.back * 1f, Vector3.down, 10f, layerMask) ||
            Physics.Raycast(point + Vector3.up * 5f - Vector3.back * 1f, Vector3.down, 10f, layerMask))
        {
            AstarClasses.Int3 localPosition = AstarPath.ToLocal(point);
            AstarClasses.Node node = AstarPath.GetNode(localPosition);
            return AstarPath.GetNearest(node, true).vectorPos;
        }
        return point;
    }
        
    /// <summary>
    /// Rebuilds Path from the player through each waypoint, waits for each seeker request to
    /// finish, then thins the result.
    /// </summary>
    IEnumerator GetFinalPath(bool isFinal)
    {
        if (tPath.Count > 0)
        {
            // The queued point is added only when it is at least lockThreshold (squared) away from
            // the last waypoint; otherwise tPath is left as it is.
            if (Path.Count == 0 || (tPath[tPath.Count - 1] - Path[Path.Count - 1]).sqrMagnitude >= lockThreshold)
            {
                Path.Add(tPath[tPath.Count - 1]);
                tPath.Clear();
            }
        }


        List<Vector3> newPath = new List<Vector3>();
        if (Path.Count > 0)
        {
            for (int i = 0; i < this.Path.Count; i++)
            {
                SearchingPath = true;
                SearchFailed = false;
                if (i == 0)
                {
                    // CheckLineOfSight returns true when the linecast hits collision or static
                    // objects, so a blocked segment gets a seeker path and a clear one uses the
                    // waypoint directly.
                    if (CheckLineOfSight(csGameManager.Player.CachedTransform.position, Path[0]) == true)
                    {
                        PathSeeker.StartPath(csGameManager.Player.CachedTransform.position, Path[0]);
                    }
                    else
                    {
                        SearchingPath = false;
                        SearchFailed = true;
                        newPath.Add(Path[0]);
                    }
                }
                else
                {
                    if (CheckLineOfSight(Path[i - 1], Path[i]) == true)
                    {
                        PathSeeker.StartPath(Path[i - 1], Path[i]);
                    }
                    else
                    {
                        SearchingPath = false;
                        SearchFailed = true;
                        newPath.Add(Path[i]);
                    }
                }
                // Yields frame by frame until PathComplete or PathError clears SearchingPath.
                while (SearchingPath == true)
                {
                    yield return null;
                }
                if (!SearchFailed) newPath.AddRange(CalculatedPath);
            }
            Path.Clear();
            if (csGameManager.CurrentChapter != 6)
            {
                foreach (Vector3 vector in newPath)
                {
                    Path.Add(new Vector3(vector.x, 1f, vector.z));
                }
            }
            else
            {
                foreach (Vector3 vector in newPath)
                {
                    Path.Add(new Vector3(vector.x, vector.y, vector.z));
                }
            }
            if (this.Path.Count > 3)
            {
                // Waypoints closer than 4 units (squared 16) to the one before are removed, with i
                // stepped back so the next point is checked again; a gap over 16 units (squared
                // 256) cuts off the rest of the route.
                for (int i = 1; i < this.Path.Count - 2; i++)
                {
                    float sqrMagnitude = (this.Path[i - 1] - this.Path[i]).sqrMagnitude;
                    if (sqrMagnitude < 16f)
                    {
                        List<Vector3> path = this.Path;
                        int num;
                        i = ((num=i)-1);
                        path.RemoveAt(num);
                    }
                    if (sqrMagnitude > 256f)
                    {
                        this.Path.RemoveRange(i, this.Path.Count - i);
                        break;
                    }
                }
            }
            // The last computed point is appended again so the thinning can never drop the route's
            // true end.
            if (csGameManager.CurrentChapter != 6)
                Path.Add(new Vector3(newPath[newPath.Count - 1].x, 1f, newPath[newPath.Count - 1].z));
            else 
                Path.Add(new Vector3(newPath[newPath.Count - 1].x, newPath[newPath.Count - 1].y, newPath[newPath.Count - 1].z)); 



        }
        if (isFinal)
        {
            List<Vector3> cleanPath = new List<Vector3>();
            for (int i = 0; i < Path.Count; i++)
            {
                cleanPath.Add(Path[i]);
            }

            // The final pass keeps the endpoints and removes inner points within 5 units (squared
            // 25) of the previous kept point, but only when there are more than 3.
            if (cleanPath.Count > 3)
            {
                for (int i = 1; i < cleanPath.Count - 1; i++)
                {
                    if ((cleanPath[i - 1] - cleanPath[i]).sqrMagnitude < 25f)
                    {
                        cleanPath.RemoveAt(i--);
                    }
                }
            }
            Path = cleanPath.ToList();

        }
        yield return null;
    }
        
    /// <summary>
    /// Resamples a polyline at fixed spacing and logs the points before and after. Example: (0,0,0)
    /// to (5,0,0) with spacing 2 gives 0, 2, 4 and then the end point 5. The tracker is not reset
    /// at corners, so it keeps stepping from where it stopped.
    /// </summary>
    static List<Vector3> RebuildCurve(List<Vector3> points, float distanceSpacing)
    {
        string debugInfo = string.Empty;

        debugInfo += "Rebuilding curve of " + points.Count + " points with spacing of " + distanceSpacing + "\n\n";
        
        debugInfo += "  Original Path:\n\n";
        foreach (Vector3 vector in points)
            debugInfo += "[" + Mathf.Round(vector.x) + "," + Mathf.Round(vector.y) + "," + Mathf.Round(vector.z) + "], ";


        debugInfo += "\n\n       Distances:\n\n";
        for(int i = 1; i < points.Count; i ++)
            debugInfo += "[" + (Mathf.Round(Vector3.Distance(points[i], points[i - 1]) * 100) * 0.01f) + "], ";

        debugInfo += "\n\n  New Path:\n\n";
        

        List<Vector3> newPath = new List<Vector3>();
        if (points.Count > 1)
        {
            newPath.Add(points[0]);
            Vector3 trackerPoint = points[0];

            for (int i = 1; i < points.Count; i++)
            {
                Vector3 dir = (points[i] - points[i - 1]).normalized;
                while (Vector3.Distance(points[i], trackerPoint) > distanceSpacing && dir != Vector3.zero)
                {
                    trackerPoint = trackerPoint + dir * distanceSpacing;
                    newPath.Add(trackerPoint);
                }
            }

            newPath.Add(points[points.Count - 1]);

            foreach (Vector3 vector in newPath)
                debugInfo += "[" + Mathf.Round(vector.x) + "," + Mathf.Round(vector.y) + "," + Mathf.Round(vector.z) + "], ";

            debugInfo += "\n\n       Distances:\n\n";
            for (int i = 1; i < newPath.Count; i++)
                debugInfo += "[" + (Mathf.Round(Vector3.Distance(newPath[i], newPath[i - 1]) * 100) * 0.01f) + "], ";
            
            Debug.Log(debugInfo + "\n\n\n");
        }
        return newPath;
    }

    /// <summary>
    /// Draws the route so far without its newest waypoint and ends the line at the finger.
    /// </summary>
    private void UpdateDrawPath()
    {
        List<Vector3> instanceList = new List<Vector3>();

        for (int i = 0; i < Path.Count - 1; i++)
        {
            instanceList.Add(this.Path[i]);
        }

        if (instanceList.Count > 1)
        {
            // Drops the last stored point when it lies within 4 units of the finger, so the line
            // doesn't bend back just before the cursor.
            if ((instanceList[instanceList.Count - 1] - this.lastPos).sqrMagnitude < 16f)
            {
                instanceList.RemoveAt(instanceList.Count - 1);
            }
        }
        if (instanceList.Count > 2)
        {
            for (int i = 1; i < instanceList.Count; i++)
            {
                if ((instanceList[i - 1] - instanceList[i]).sqrMagnitude < 25f)
                {
                    instanceList.RemoveAt(i--);
                }
            }
        }

        instanceList.Add(this.lastPos);
        // Smooths through the list with the library's Catmull-Rom spline at 3 subdivisions before
        // drawing.
        instanceList = AstarProcess.PostProcessSplines.CatmullRom(instanceList.ToArray(), 3).ToList<Vector3>();
        
        this.UpdatePath(instanceList, false);
        if (instanceList.Count > 0)
        {
            if (csGameManager.CurrentChapter != 6) 
                CamTarget.transform.position = new Vector3(lastPos.x, 1.1f, lastPos.z);
            else
                CamTarget.transform.position = new Vector3(lastPos.x, lastPos.y + 1.1f, lastPos.z);
        }
    }

    /// <summary>
    /// Draws from the player's current position through the whole route, smoothed, and moves the
    /// camera target to the route's end.
    /// </summary>
    public void UpdateCritterPath()
    {
        List<Vector3> newPath = new List<Vector3>();
        for (int i = 0; i < Path.Count; i++)
        {
            newPath.Add(this.Path[i]);
        }
        newPath.Insert(0, csGameManager.Player.CachedTransform.position);

        this.UpdatePath(newPath, true);
        if (csGameManager.CurrentChapter != 6) 
            CamTarget.transform.position = new Vector3(newPath[newPath.Count - 1].x, 1.1f, newPath[newPath.Count - 1].z);
        else
            CamTarget.transform.position = new Vector3(newPath[newPath.Count - 1].x, newPath[newPath.Count - 1].y + 1.1f, newPath[newPath.Count - 1].z);
    }

    public void UpdatePath(List<Vector3> path)
    {
        UpdatePath(path, false);
    }

    public void UpdatePath(List<Vector3> path, bool smooth)
    {
        // With fewer than two points, nothing can be drawn, so the line is hidden and emptied.
        if (path.Count > 1)
        {
            if (smooth) path = AstarProcess.PostProcessSplines.CatmullRom(path.ToArray(), 3).ToList<Vector3>();
            lineRenderer.GetComponent<Renderer>().enabled = true;
            this.lineRenderer.SetVertexCount(path.Count);
            if(csGameManager.CurrentChapter != 6)
                for (int i = 0; i < path.Count; i++)
                {
                    this.lineRenderer.SetPosition(i, path[i]);
                }
            else
                for (int i = 0; i < path.Count; i++)
                {
                    // In chapter 6 the line is drawn one unit above the route so it sits over
                    // uneven ground.
                    this.lineRenderer.SetPosition(i, new Vector3(path[i].x, path[i].y + 1f, path[i].z));
                }
        }
        else
        {
            lineRenderer.GetComponent<Renderer>().enabled = false;
            this.lineRenderer.SetVertexCount(0);
        }
    }

    /// <summary>
    /// Clears SearchingPath, which ends the wait loop in GetFinalPath; the points are then
    /// appended.
    /// </summary>
    public void PathComplete(Vector3[] newPoints)
    {
        SearchingPath = false;
        CalculatedPath = newPoints.AsEnumerable<Vector3>();
    }

    /// <summary>
    /// Sets SearchFailed, so GetFinalPath adds nothing for this segment.
    /// </summary>
    public void PathError()
    {
        SearchingPath = false;
        SearchFailed = true;
    }

	/// <summary>
	/// Returns true when the segment hits something on the collision or static-object layers.
	/// </summary>
	public bool CheckLineOfSight(Vector3 from, Vector3 to)
	{
		int layerMask;
        layerMask = 1 << REGame.CollisionLayer;
        layerMask = layerMask | 1 << REGame.StaticObjectsLayer; // ONLY USE COLLISION AND STATIC OBJS!

		return Physics.Linecast(from, to, layerMask);
	}

    public bool CheckLineOfSightFromPlayer(Vector3 to)
    {
        // Turns forward a quarter turn about the vertical axis, (x,y,z) to (-z,y,x); for example
        // (0,0,1) becomes (-1,0,0). Outside chapter 6 its height is dropped.
        Vector3 right = csGameManager.Player.CachedTransform.forward;
        float tempx = right.x;
        right.x = -right.z;
        if(csGameManager.CurrentChapter != 6)
            right.y = 0f;
        right.z = tempx;

        // The rays start one unit behind the player at half collider height, from both sides of
        // the collider's width, and the result is true if either is blocked.
        Vector3 from = csGameManager.Player.CachedTransform.position + -1f * csGameManager.Player.CachedTransform.forward;
        from.y += csGameManager.Player.CachedCollider.bounds.size.y * 0.5f;

        Vector3 end1 = from + (( right) * csGameManager.Player.CachedCollider.bounds.size.x * 0.5f);
        Vector3 end2 = from + ((-right) * csGameManager.Player.CachedCollider.bounds.size.x * 0.5f);
      
        int layerMask;
        layerMask = 1 << REGame.CollisionLayer;
        layerMask = layerMask | 1 << REGame.StaticObjectsLayer; // ONLY USE COLLISION AND STATIC OBJS!

        if (Physics.Linecast(end2, to, layerMask) || Physics.Linecast(end1, to, layerMask)) return true;
        return false;
    }
}
