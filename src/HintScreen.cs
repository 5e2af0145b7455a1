/*
 * Shows a hint picture as a 3D puzzle the player has to rotate back into place. DoShow stores the
 * texture and loads the screen. Start cuts the texture into a 6×6 grid of triangle meshes and
 * groups neighbouring triangles into random regions. It scatters those regions and their shared
 * inner vertices in depth, then tilts the container to a restored, random or tutorial angle.
 * DoUpdate turns mouse drags inside the circle zone into an eased rotation. Once every axis is
 * within 10 degrees of zero it snaps the container flat, plays the done sound and flashes. Close
 * and Destroy clear the static texture so DoShow can open the screen again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Actions;

public class HintScreen : Screen
{
    /// <summary>
    /// Grid cells per side for SplitOnTriangles. Each cell gives two triangles, so 6 yields 72
    /// pieces.
    /// </summary>
    const int TRIANGLES_RATE = 6;
    /// <summary>
    /// Largest on-screen size in units for the texture's longer side. Start only scales down to
    /// fit, never up.
    /// </summary>
    const float MAX_TEXTURE_SIZE = 500;
    /// <summary>
    /// Bound for the random starting tilt on x and y, in degrees.
    /// </summary>
    const int MAX_ROTATE_ANGLE = 80;
    const int CORRECT_RANGE = 10;

    [SerializeField]
    private GameObject m_container;

    [SerializeField]
    private ActiveZone m_zoneBounds;

    [SerializeField]
    private Button m_btnClose;

    [SerializeField]
    private Sprite m_btnCloseBg;

    [SerializeField]
    private ColorPlane m_fade;

    [SerializeField]
    private CompositionSequence m_flash;

    [SerializeField]
    MouseResponder m_circleZone;

    /// <summary>
    /// Set once by Close so repeated clicks on the button or the fade cannot pop the screen twice.
    /// </summary>
    bool m_closing;
    /// <summary>
    /// Mouse position at the start of the current drag. Null means no drag is in progress.
    /// </summary>
    Vector3? m_startDragPoint = Vector3.zero;
    /// <summary>
    /// Container rotation (x, y) when the current drag began. Drag offsets are added to it, and it
    /// is only read while m_startDragPoint is set.
    /// </summary>
    Vector2? m_startContainerRotation = Vector2.zero;
    /// <summary>
    /// Rotation (x, y) the container eases toward each frame. Dragging updates it, and without a
    /// drag it stays put, so motion settles.
    /// </summary>
    Vector2 m_containerTargetRotation;
    /// <summary>
    /// Accumulated Euler rotation kept by the screen itself, held within ±360 per axis. Easing
    /// works from this value rather than the transform's angles, which Unity reports in 0..360.
    /// </summary>
    Vector3 m_containerRotation;
    Vector3 m_startDrag;
    /// <summary>
    /// Starting tilt chosen in Start: restored from GameState, random, or forced by the tutorial.
    /// </summary>
    Vector3 m_earlyContainerAngle;
    /// <summary>
    /// Set when AutoCorrect succeeds. From then on DoUpdate ignores input and rotation.
    /// </summary>
    bool m_isWin;
    /// <summary>
    /// Depth spread for shared inner vertices, filled in Start from the texture height.
    /// </summary>
    int m_vertexDepthRange;

    // texture for hint
    static Texture m_texture;

    // reinit texture on device lost
    private static void Reload()
    {
        // The current angles are saved under keys that Start reads back and then removes, so the
        // tilt is restored the next time the screen is built.
        GameState.Set("gs_hint_screen_container_angle_x", s_instance.m_container.transform.localEulerAngles.x);
        GameState.Set("gs_hint_screen_container_angle_y", s_instance.m_container.transform.localEulerAngles.y);
        GameState.Set("gs_hint_screen_container_angle_z", s_instance.m_container.transform.localEulerAngles.z);
        s_instance.Close(null);
        // Hands the last hinted tool name, stored in GameState, back to the in-game panel after
        // this screen has closed.
        IngamePanel.ShowToolHelp(GameState.Get("ingame_panel_last_hinted_tool_name", string.Empty).ToString());
    }

    // Tutorial
    Tutorial tutorial;
    TutorialStep step8;
    Sprite m_firstPoint;
    Sprite m_secondPoint;
    Sprite m_arrow;

    // Called after texture loaded
    // used for avoid screen creation if texture didn't load
    public static bool DoShow(Texture texture)
    {
        // Only one texture is held at a time. While a hint screen is open, m_texture is non-null
        // and further calls return false without loading anything.
        if (m_texture == null)
        {
            m_texture = texture;
            App.LoadScreen("hint_screen");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Points at the live screen for the static Reload. Set in Awake and cleared in Close.
    /// </summary>
    private static HintScreen s_instance = null;

    public override void Awake()
    {
        base.Awake();
        s_instance = this;

        m_zoneBounds.Hide();
        // Both the close button and a click on the fade backdrop close the screen.
        m_btnClose.onMouseClick += Close;
        m_fade.onMouseClick += Close;

        m_flash.Hide();
        m_flash.Stop();

        if (App.isPhone)
        {
            m_btnCloseBg.Show();
            m_btnClose.transform.localScale = new Vector3(2f, 2f, 1f);
            m_btnClose.transform.localPosition = new Vector3(216f, 229f, -10f);
        }
        else
        {
            m_btnCloseBg.Hide();
        }

        // When another screen covers this one, the puzzle pieces are hidden and faded out. They
        // are shown and faded back in when it returns to the top.
        onResignTop += delegate {
            m_container.SetActive(false);
            FadeOut();
        };
        onBecameTop += delegate {
            m_container.SetActive(true);
            FadeIn();
        };

        IngamePanel.instance.ShowReturnButtonIfNeeded(this);
    }

    public override void Start()
    {
        base.Start();

        ShowAchievementsIfNeeded();

        // Integer division happens before the multiply. For example, height 500 gives 500/6 = 83,
        // then 83*3 = 249, so vertex depths later fall within about ±124.
        m_vertexDepthRange = m_texture.height / 6 * 3;

        // The triangles are in 0..1 texture space. Each becomes its own mesh object, and
        // BuildRegions then parents neighbouring pieces under shared "region" objects.
        var splitTriangles = SplitOnTriangles(TRIANGLES_RATE);
        List<TriangleObj> triangleObjs = new List<TriangleObj>();
        for (int i = 0; i < splitTriangles.Count; i++)
        {
            GameObject obj = CreateSpritePart(splitTriangles[i], m_texture);
            obj.name = obj.name + i;
            triangleObjs.Add(new TriangleObj(splitTriangles[i], obj));
        }
        List<RegionObj> regions = BuildRegions.Build(triangleObjs);
        foreach (RegionObj region in regions)
        {
            region.mainObj.transform.parent = m_container.transform;
            // Shifting by half the texture size centres the picture on the container's origin, so
            // rotation pivots around its middle.
            region.mainObj.transform.localPosition = new Vector3(-m_texture.width / 2, -m_texture.height / 2, 0);

            // Each region gets its own random depth between -height/2 and height/2. That splits
            // the picture into layers that only line up when viewed head-on.
            region.mainObj.transform.SetLocalZ(Randomizer.Int(-m_texture.height / 2, m_texture.height / 2));
        }

        Shuffle(regions, new Vector2(m_texture.width, m_texture.height));

        // The constant is a float, so this is a float ratio. A 1000×600 texture gives 500/1000 =
        // 0.5, while a 400×300 texture gives 1.25 and is left unscaled.
        float textureK = MAX_TEXTURE_SIZE / (m_texture.width > m_texture.height ? m_texture.width : m_texture.height);
        if (textureK < 1)
        {
            m_container.transform.localScale = new Vector3(textureK, textureK, textureK);
        }
        // All three keys must be present, which only happens after Reload. They are removed
        // straight away, so a later fresh open picks a new random tilt.
        if (GameState.Has("gs_hint_screen_container_angle_x") && GameState.Has("gs_hint_screen_container_angle_y") && GameState.Has("gs_hint_screen_container_angle_z"))
        {
            m_earlyContainerAngle = new Vector3((float)GameState.Get("gs_hint_screen_container_angle_x", m_container.transform.localEulerAngles.x),
                                                (float)GameState.Get("gs_hint_screen_container_angle_y", m_container.transform.localEulerAngles.y),
                                                (float)GameState.Get("gs_hint_screen_container_angle_z", m_container.transform.localEulerAngles.z));
            GameState.Remove("gs_hint_screen_container_angle_x");
            GameState.Remove("gs_hint_screen_container_angle_y");
            GameState.Remove("gs_hint_screen_container_angle_z");            
        }
        else
        {
            // Only x and y get a random tilt; z stays 0. Dragging never changes z, so the player
            // can only undo x and y.
            m_earlyContainerAngle = new Vector3(Randomizer.Int(-MAX_ROTATE_ANGLE, MAX_ROTATE_ANGLE), Randomizer.Int(-MAX_ROTATE_ANGLE, MAX_ROTATE_ANGLE), 0);
        }
        // AddTutorial runs before the rotation is applied, so its forced angle of (220, 0, 0)
        // replaces the restored or random one.
        AddTutorial();
        m_container.transform.localRotation = Quaternion.Euler(m_earlyContainerAngle);
        m_startDragPoint = null;
        m_startContainerRotation = null;

        m_startContainerRotation = (Vector2)m_earlyContainerAngle;
        // Target and current rotation start equal, so the container holds still until the player
        // drags.
        m_containerTargetRotation = (Vector2)m_earlyContainerAngle;
        m_containerRotation = m_earlyContainerAngle;

        if (App.isPhone)
        {
            transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            pos = new Vector2(-100f, -100f);
        }
    }

    void ShowAchievementsIfNeeded()
    {
        // The counter is stored as a float. -1 marks that it has never been set, and the first
        // visit writes 1 without checking any milestone.
        int helpCnt = (int)(float)GameState.Get("tool_help_count", -1f);
        if (helpCnt == -1)
        {
            GameState.Set("tool_help_count", 1f);
        }
        else
        {
            ++helpCnt;
            GameState.Set("tool_help_count", (float)helpCnt);
            // Reaching 5 and 10 opens achievement parts 1 and 2 respectively. Each fires only on
            // the exact count.
            if (helpCnt == 5)
            {
                AchievementsScreen.FindNewAchievementPart(1, 0f);
            }
            if (helpCnt == 10)
            {
                AchievementsScreen.FindNewAchievementPart(2, 0f);
            }
        }
    }

    public override void DoUpdate(float timeDelta)
    {
        base.DoUpdate(timeDelta);

        var texture2D = m_texture as RenderTexture;
        // A RenderTexture that is no longer created has lost its contents, for example on a lost
        // device. Reload saves the tilt and closes this screen.
        if (texture2D != null && !texture2D.IsCreated())
        {
            Reload();
        }

        if (m_isWin)
            return;

        // Leaving the circle zone cancels the drag and stops the rotation sound, so a release
        // outside it still stops the drag.
        if (m_circleZone.mouseOver) {
            // A press inside the circle zone starts a drag from the current accumulated rotation
            // and loops the rotation sound.
            if (Input.GetMouseButtonDown(0))
            {
                PlaySound("common/hint_rotation", true);
                m_startDragPoint = App.mousePosition;
                m_startContainerRotation = (Vector2)m_containerRotation;
            }
            if (Input.GetMouseButtonUp(0))
            {
                StopSound("common/hint_rotation");
                m_startDragPoint = null;
                m_startContainerRotation = null;
            }
        }
        else
        {
            // The sound is stopped only if a drag was active, so hovering outside the zone does
            // not call StopSound every frame.
            if (m_startDragPoint != null)
                StopSound("common/hint_rotation");
            m_startDragPoint = null;
            m_startContainerRotation = null;
        }

        Vector2 deltaChange = Vector2.zero;
        if (m_startDragPoint != null)
        {
            // The offset is measured from where the drag began, not from the last frame. Vertical
            // mouse movement drives the x angle and horizontal movement drives y. For example,
            // start (100, 100) and mouse (60, 130) give delta (40, -30), so target x = start.x -
            // 30 and y = start.y + 40.
            deltaChange = (Vector2)(m_startDragPoint.Value - App.mousePosition);
            m_containerTargetRotation = new Vector2(m_startContainerRotation.Value.x + deltaChange.y, m_startContainerRotation.Value.y + deltaChange.x);
        }

        // Each frame moves 10% of the remaining shortest-way difference. The step is not scaled by
        // timeDelta.
        deltaChange = easeDegrees((Vector2)m_containerRotation, m_containerTargetRotation);
        // Before tutorial step 9, TutorialDeltaChange may lock y and slow x.
        if (Tutorial.currentStep < 9)
        {
            deltaChange = TutorialDeltaChange(deltaChange);
        }
        m_containerRotation += new Vector3(deltaChange.x, deltaChange.y);

        // Wrapping by 360 keeps the accumulated angles within ±360. Because easeDegrees takes the
        // short way round, a wrap does not make the container spin back.
        if (m_containerRotation.x > 360f)
        {
            m_containerRotation -= new Vector3(360f, 0, 0);
        }
        else if (m_containerRotation.x < -360)
        {
            m_containerRotation += new Vector3(360, 0f, 0);
        }

        if (m_containerRotation.y > 360f)
        {
            m_containerRotation -= new Vector3(0, 360f, 0);
        }
        else if (m_containerRotation.y < -360)
        {
            m_containerRotation += new Vector3(0, 360, 0);
        }
        m_container.transform.localEulerAngles = m_containerRotation;

        // AutoCorrect reads the transform's angles, which were just set, so a win is detected in
        // the same frame the pose comes within range.
        if (AutoCorrect(m_container))
        {
            StopSound("common/hint_rotation");
            PlaySound("common/hint_done", false);
            m_isWin = true;
            // The flash starts 0.5 s after the win, after the 0.2 s snap tween has finished.
            AddTimer(0.5f, delegate(Timer t) {
                m_flash.Show();
                m_flash.Play();
            });
        }
    }

    Vector2 easeDegrees(Vector2 param1, Vector2 param2)
    {
        // Each axis difference is folded into -180..180 so easing takes the shorter way round. For
        // example, current 350 and target 10 give 340 - 360 = 20, so the step is +2.
        Vector2 delta = param2 - param1;
        if (delta.x > 180)
        {
            delta -= new Vector2(360, 0f);
        }
        else if (delta.x < -180)
        {
            delta += new Vector2(360, 0);
        }

        if (delta.y > 180)
        {
            delta -= new Vector2(0, 360);
        }
        else if (delta.y < -180)
        {
            delta += new Vector2(0, 360);
        }
        
        var res = delta * 0.1f;
        return res;
    }

    bool AutoCorrect(GameObject obj)
    {
        // localEulerAngles lie in 0..360; an angle within 10 degrees of zero on either side is accepted.
        if (Mathf.Abs(Mathf.DeltaAngle(0, obj.transform.localEulerAngles.x)) < 10)
            if (Mathf.Abs(Mathf.DeltaAngle(0, obj.transform.localEulerAngles.y)) < 10)
                if (Mathf.Abs(Mathf.DeltaAngle(0, obj.transform.localEulerAngles.z)) < 10)
                {
                    // The start angles are converted to signed values so the tween runs the short
                    // way. For example, 355 becomes -5 and tweens to 0, rather than sweeping down
                    // from 355.
                    var angles = obj.transform.localEulerAngles;
                    var start = new Vector3(Mathf.DeltaAngle(0, angles.x), Mathf.DeltaAngle(0, angles.y), Mathf.DeltaAngle(0, angles.z));
                    // Vector3Action animates localEulerAngles to exactly zero over 0.2 s,
                    // finishing the alignment for the player.
                    RunAction(Vector3Action.Create("localEulerAngles", obj.transform, 0.2f, start, Vector3.zero));
                    return true;
                }
        return false;
    }

    List<Vector2[]> SplitOnTriangles(int rate)
    {
        var result = new List<Vector2[]>();
        // Cell (i, j) is split along its diagonal from (i, j) to (i+1, j+1). The lower-right and
        // upper-left triangles share that edge, giving 2·rate² triangles that cover 0..1 on both
        // axes.
        float step = 1f / rate;
        for (int i = 0; i < rate; i++)
        {
            for (int j = 0; j < rate; j++)
            {
                Vector2[] points = new Vector2[3];
                points[0] = new Vector2(i * step, j * step);
                points[1] = new Vector2((i + 1) * step, j * step);
                points[2] = new Vector2((i + 1) * step, (j + 1) * step);
                result.Add(points);

                points = new Vector2[3];
                points[0] = new Vector2(i * step, j * step);
                points[1] = new Vector2((i + 1) * step, (j + 1) * step);
                points[2] = new Vector2(i * step, (j + 1) * step);
                result.Add(points);
            }
        }

        return result;
    }

    Vector3 CoordToVertices(Vector2 coord, Vector2 textureSize, float z, Vector2 hotSpot)
    {
        // Scales a 0..1 coordinate to texture pixels minus the hot spot, with z always 0. For
        // example, (0.5, 1/6) on a 600×600 texture with hot spot (0, 0) gives (300, 100, 0).
        return new Vector3(coord.x * textureSize.x - hotSpot.x, coord.y * textureSize.y - hotSpot.y, 0);
    }

    GameObject CreateSpritePart(Vector2[] points, Texture texture)
    {
        GameObject obj = new GameObject("part");

        MeshCollider coll = obj.AddComponent<MeshCollider>();
        Renderer sprite = obj.AddComponent<MeshRenderer>();

        Shader shader = Shader.Find("vexillum/Sprites/NormalShiny");
        // Each piece gets its own material instance, so the later per-piece fade actions can
        // change one piece without touching the others.
        sprite.sharedMaterial = new Material(shader);
        sprite.sharedMaterial.color = Color.white;
        sprite.sharedMaterial.mainTexture = texture;
        sprite.sharedMaterial.SetFloat("_Shininess", 1f);
        MeshFilter filter = base.GetComponent<MeshFilter>();
        if (filter == null)
        {
            filter = obj.AddComponent<MeshFilter>();
        }
        if (filter.sharedMesh == null)
        {
            filter.sharedMesh = new Mesh();
            filter.sharedMesh.name = base.name + "Mesh";
        }
        filter.sharedMesh.Clear();
        filter.sharedMesh.subMeshCount = 1;

        Vector3[] vertices = new Vector3[points.Length];
        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i] = CoordToVertices(points[i], new Vector2(texture.width, texture.height), -100, new Vector2(0, 0));
        }

        // The triangulation returns index triples into the vertex list. They are flattened into
        // Unity's int-per-corner triangle array.
        var delauneyPoints = Delauney.Triangulate(new List<Vector3>(vertices));
        int[] triangles = new int[delauneyPoints.Count * 3];
        for (int i = 0; i < delauneyPoints.Count; ++i)
        {
            triangles[i * 3] = delauneyPoints[i].p1;
            triangles[i * 3 + 1] = delauneyPoints[i].p2;
            triangles[i * 3 + 2] = delauneyPoints[i].p3;
        }

        filter.sharedMesh.vertices = vertices;
        filter.sharedMesh.triangles = triangles;
        filter.sharedMesh.RecalculateBounds();
        // After the bounds are recalculated, their centre is moved to the origin while the size is
        // kept.
        var colliderCenter = filter.sharedMesh.bounds;
        colliderCenter.center = Vector3.zero;
        filter.sharedMesh.bounds = colliderCenter;

        coll.sharedMesh = filter.sharedMesh;

        // The UVs are the original 0..1 points, so each piece samples exactly its own patch of the
        // texture. They are set after the vertices because Unity needs uv and vertex counts to
        // match after Clear.
        filter.sharedMesh.uv = points;

        obj.transform.localPosition = new Vector3(0, 0, 0);
        return obj;
    }

    void Shuffle(List<RegionObj> regions, Vector2 textureSize)
    {
        foreach (RegionObj region in regions)
        {
            // Depths are remembered per region only. Two pieces of the same region that share a
            // vertex get the same z and stay joined, while each region draws its own depths.
            List<KeyValuePair<Vector3, int>> sameVertices = new List<KeyValuePair<Vector3, int>>();

            List<Vector3> vertices = new List<Vector3>();
            foreach (Transform child in region.mainObj.transform)
            {
                MeshFilter filter = child.gameObject.GetComponent<MeshFilter>();
                vertices.AddRange(filter.sharedMesh.vertices);
            }

            foreach (Transform child in region.mainObj.transform)
            {
                MeshFilter filter = child.gameObject.GetComponent<MeshFilter>();

                Vector3[] vertincesChild = filter.sharedMesh.vertices;

                for (int i = 0; i < vertincesChild.Length; i++)
                {
                    // Only vertices that appear exactly twice among the region's meshes are moved
                    // in depth. Vertices used by one piece, or by three or more, keep z 0.
                    if (GetJoinedCount(vertices, vertincesChild[i]) == 2)
                    {
                        int depth;
                        int index = sameVertices.FindIndex(delegate(KeyValuePair<Vector3, int> d) 
                            {
                                // Position matching uses a 0.001 tolerance, so floating point
                                // noise from the grid still maps one corner to one depth.
                                return MathHelper.IsSame(d.Key, vertincesChild[i], 0.001f);
                            }
                        );

                        if (index != -1)
                        {
                            depth = sameVertices[index].Value;
                        }
                        else
                        {
                            // For example, m_vertexDepthRange 249 gives 249/2 = 124, so the depth
                            // is drawn from about -124 to 124.
                            depth = Randomizer.Int(-m_vertexDepthRange / 2, m_vertexDepthRange / 2);
                            sameVertices.Add(new KeyValuePair<Vector3, int>(vertincesChild[i], depth));
                        }

                        vertincesChild[i] = new Vector3(vertincesChild[i].x, vertincesChild[i].y, depth);
                    }
                }

                Resize(filter.sharedMesh, vertincesChild);
            }
        }
    }

    /// <summary>
    /// Counts entries equal to point using Vector3 ==. Shuffle uses the count to find corners
    /// shared by exactly two triangles in the region.
    /// </summary>
    int GetJoinedCount(List<Vector3> points, Vector3 point)
    {
        int joins = 0;
        foreach (Vector3 p in points)
        {
            if (p == point)
            {
                ++joins;
            }
        }
        return joins;
    }

    void Resize(Mesh sharedMesh, Vector3[] newVertices)
    {
        // Triangles and UVs are copied before Clear wipes them. The new vertices are set first and
        // the same index and UV arrays are put back, which is valid because the vertex count is
        // unchanged.
        int[] triangles = new int[sharedMesh.triangles.Length];
        Vector2[] uvs = new Vector2[sharedMesh.uv.Length];
        Array.Copy(sharedMesh.triangles, triangles, triangles.Length);
        Array.Copy(sharedMesh.uv, uvs, uvs.Length);
        
        sharedMesh.subMeshCount = 1;
        sharedMesh.Clear();
        sharedMesh.vertices = newVertices;
        sharedMesh.triangles = triangles;
        sharedMesh.uv = uvs;
    }

    public override void FadeIn(float to)
    {
        base.FadeIn(to);
        // The container holds regions and each region holds pieces, so the fade runs on every
        // piece, two levels down, for 0.5 s.
        foreach (Transform child in m_container.transform)
        {
            foreach (Transform b in child.transform)
            {
                SingleAction action = Sequence.Create(
                    Actions.FadeIn.Create(0.5f)
                );
                RunAction(action, b.gameObject);
            }
        }
    }

    public override void FadeOut()
    {
        base.FadeOut();
        foreach (Transform child in m_container.transform)
        {
            foreach (Transform b in child.transform)
            {
                SingleAction action = Sequence.Create(
                    Actions.FadeOut.Create(0.5f)
                );
                RunAction(action, b.gameObject);
            }
        }
    }

    void Close(MouseResponder sender)
    {
        if (m_closing)
            return;

        m_closing = true;

        if (m_screenStack != null)
        {
            m_screenStack.Pop(this);
        }

        // Clearing the static texture lets DoShow open a new hint screen later. Clearing
        // s_instance stops Reload from reaching this closed screen.
        m_texture = null;
        s_instance = null;
        // Shows the return button for whatever screen is now on top of the app's stack.
        IngamePanel.instance.ShowReturnButtonIfNeeded(App.screenStack.Top() as Scene);
    }

    public override void Destroy()
    {
        base.Destroy();
        // Clears the texture here as well, so a screen destroyed without Close does not block
        // DoShow.
        m_texture = null;
    }

    private class BuildRegions
    {
        private const int MIN_TRIANGLES = 5;
        private const int MAX_TRIANGLES = 8;
        private const int MAX_ITERATIONS = 200;
        
        /// <summary>
        /// Groups triangles into regions until every triangle has been chosen, stopping at 200
        /// regions.
        /// </summary>
        public static List<Region> Build(List<Vector2[]> aTriangles)
        {
            List<Triangle> triangles = new List<Triangle>();
            for (int i = 0; i < aTriangles.Count; i++)
            {
                triangles.Add(new Triangle(aTriangles[i]));
            }

            List<Region> regions = new List<Region>();
            
            // Each Region.Build marks at least the first unchosen triangle as chosen, so the loop
            // ends after at most one region per triangle.
            while (!buildFinished(triangles) && regions.Count < MAX_ITERATIONS)
            {
                Region region = new Region(triangles);
                region.Build(Randomizer.Int(MIN_TRIANGLES, MAX_TRIANGLES));
                regions.Add(region);
            }            

            if (regions.Count >= MAX_ITERATIONS)
            {
                Debug.Log("exeption.");
            }
            Debug.Log("region count: " + regions.Count);
            return regions;
        }

        public static List<RegionObj> Build(List<TriangleObj> aTriangles)
        {
            List<Triangle> triangles = new List<Triangle>();
            for (int i = 0; i < aTriangles.Count; i++)
            {
                // Each triangle is rewrapped in a new TriangleObj holding the same points and game
                // object. These wrappers carry the choosed flags, so the caller's list is never
                // marked.
                triangles.Add(new TriangleObj(aTriangles[i].triangle, aTriangles[i].obj));
            }

            List<RegionObj> regions = new List<RegionObj>();

            // The cap is ten regions per triangle, for example 720 for the 72-piece grid.
            while (!buildFinished(triangles) && regions.Count < aTriangles.Count * 10)
            {
                RegionObj region = new RegionObj(triangles);
                region.Build(Randomizer.Int(MIN_TRIANGLES, MAX_TRIANGLES));
                regions.Add(region);

                // This temporary placement is overridden in Start, which parents each region to
                // the container and sets its local position.
                region.mainObj.transform.position = new Vector3(0, 0, -20);
            }

            if (regions.Count >= aTriangles.Count * 10)
            {
                Debug.Log("exeption.");
            }

            return regions;
        }

        /// <summary>
        /// Returns true once every triangle is chosen, and also for an empty list.
        /// </summary>
        static bool buildFinished(List<Triangle> triangles)
        {
            foreach (Triangle tr in triangles)
            {
                if (!tr.choosed)
                {
                    return false;
                }
            }
            return true;
        }

    }

    private class Triangle
    {
        public Vector2 p1;
        public Vector2 p2;
        public Vector2 p3;

        /// <summary>
        /// Builds a new array on every read, so changing it never alters p1..p3.
        /// </summary>
        public Vector2[] triangle
        {
            get { return new Vector2[] { p1, p2, p3 }; }
        }
        /// <summary>
        /// Marks a triangle as already taken by some region, so no other region takes it.
        /// </summary>
        public bool choosed { get; set; }

        public Triangle(Vector2[] points)
        {
            this.choosed = false;
            this.p1 = points[0];
            this.p2 = points[1];
            this.p3 = points[2];
        }

        /// <summary>
        /// Counts matching corner pairs within 0.001 and returns true as soon as two matches exist,
        /// which means the triangles share an edge.
        /// </summary>
        public bool IsHaveJointEdge(Triangle aTriangle)
        {
            int pointsJoined = 0;
            foreach (Vector2 thisPoint in triangle)
            {
                foreach (Vector2 thatPoint in aTriangle.triangle)
                {
                    if (MathHelper.IsSame((Vector3)thisPoint, (Vector3)thatPoint, 0.001f))
                    {
                        ++pointsJoined;
                    }
                }
                if (pointsJoined == 2)
                {
                    return true;
                }
            }
            return false;
        }
    }

    private class Region
    {
        /// <summary>
        /// Triangles assigned to this region, in the order they were added. Build picks random
        /// members from it as growth points.
        /// </summary>
        protected List<Triangle> m_triangles = new List<Triangle>();

        /// <summary>
        /// The shared pool of all triangles. Every region built from the same pool sees the same
        /// choosed flags.
        /// </summary>
        private List<Triangle> m_createFrom;

        public Region(List<Triangle> triangles)
        {
            m_createFrom = triangles;
        }

        public virtual void Build(int preferredCount)
        {
            // The region starts from the first unchosen triangle in list order, so regions spread
            // across the grid in the order SplitOnTriangles produced it.
            Triangle firstTriangle = null;
            for (int i = 0; i < m_createFrom.Count; i++)
            {
                if (!m_createFrom[i].choosed)
                {
                    firstTriangle = m_createFrom[i];
                    Add(firstTriangle);
                    break;
                }
            }
            if (firstTriangle == null)
            {
                Debug.Log("build fail.");
            }
            // If the seed has no free neighbour, the region keeps just that one triangle.
            if (!TryAttachToTriangle(firstTriangle))
            {
                return;
            }
            // The count starts at 2 because the seed and its first neighbour are already in the
            // region.
            int count = 2;
            int iterations = 0;
            // Grows by attaching free neighbours of random members until preferredCount is
            // reached. Failed attempts are capped at preferredCount*10 so a boxed-in region stops.
            while (count < preferredCount && iterations < preferredCount * 10)
            {
                if (TryAttachToTriangle(m_triangles[Randomizer.Int(0, m_triangles.Count - 1)]))
                {
                    ++count;
                }
                else
                {
                    ++iterations;
                }
            }

        }

        protected virtual void Add(Triangle triangle)
        {
            m_triangles.Add(triangle);
            triangle.choosed = true;
        }

        /// <summary>
        /// Attaches the first unchosen triangle in pool order that shares an edge with aTriangle.
        /// </summary>
        bool TryAttachToTriangle(Triangle aTriangle)
        {
            foreach (Triangle otherTriangle in m_createFrom)
            {
                if (otherTriangle.choosed)
                    continue;

                if (aTriangle.IsHaveJointEdge(otherTriangle))
                {
                    Add(otherTriangle);
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// A triangle paired with the mesh object that renders it, so a region can collect its pieces.
    /// </summary>
    private class TriangleObj : Triangle
    {
        public GameObject obj;

        public TriangleObj(Vector2[] points, GameObject aObj) : base(points)
        {
            this.obj = aObj;
        }
    }

    private class RegionObj : Region
    {
        List<GameObject> m_triangleObjs = new List<GameObject>();
        public GameObject mainObj;

        public RegionObj(List<Triangle> triangles) : base(triangles)
        {
        }

        protected override void Add(Triangle triangle)
        {
            m_triangles.Add(triangle);
            triangle.choosed = true;

            // Relies on every pool entry being a TriangleObj. The TriangleObj overload of
            // BuildRegions.Build wraps every triangle that way.
            TriangleObj to = triangle as TriangleObj;
            m_triangleObjs.Add(to.obj);
        }

        /// <summary>
        /// After the triangles are chosen, a "region" object is created and every chosen piece is
        /// parented to it. Start later moves that object as one unit.
        /// </summary>
        public override void Build(int preferredCount)
        {
            base.Build(preferredCount);

            mainObj = new GameObject("region");
            foreach (GameObject obj in m_triangleObjs)
            {
                obj.transform.parent = mainObj.transform;
            }
        }
    }

    #region Tutorial

    void AddTutorial()
    {
        // Step 8 is added only when game info collection is off and the tutorial is not complete
        // and has not passed step 8.
        if ((GlobalHint.NeedCollectGameInfo == false) && !Tutorial.isComplete && (Tutorial.currentStep <= 8))
        {
            tutorial = Tutorial.instance;

            step8 = new TutorialStep()
            {
                number = 8,
                text = "02_hint_screen",
                actionText = null,
                position = new Vector2(250 + UI.leftSide, 840),
                screen = this,
                arrowsPos = new List<Vector2>(),
                availableObjects = new HashSet<TutorialStep.TutorialActionObject>()
                {
                    new TutorialStep.TutorialActionObject()
                    {
                        alredyUsed = false,
                        displayAction = TutorialStep.DisplayAction.None,
                        stepAction = TutorialStep.StepAction.AcivateAllResponders,
                        element = m_circleZone
                    }
                }
            };

            ShowArrow();
            // The forced start tilt is on x only. It matches TutorialDeltaChange, which zeroes y
            // movement while the tutorial runs.
            m_earlyContainerAngle = new Vector3(220, 0, 0);
            // Once the win flash finishes, the guide sprites are hidden and step 8 is told the
            // circle zone has been used.
            m_flash.onFinish += (a) =>
            {
                HideArrow();
                step8.OnElementAction(m_circleZone);
            };
            tutorial.RegisterTutorialStep(step8);

            tutorial.Start(this, false);
        }
    }

    void ShowArrow()
    {
        // The two points and the arrow sit at fixed local positions in front (z -200). Each is set
        // to ignore the mouse so it does not cover the circle zone where dragging starts.
        m_firstPoint = Sprite.Create(
           "first_point", Shader.Find("vexillum/Sprites/Normal"),
           WebPTexturesCache.GetTextureEx("tutorial/texture/point_1"),
           new Vector2(57, 58));
        m_firstPoint.transform.parent = transform;
        m_firstPoint.HotSpotToCenter();
        m_firstPoint.transform.localPosition = new Vector3(1205, 265, -200);
        m_firstPoint.ignoreMouse = true;

        m_secondPoint = Sprite.Create(
           "second_point", Shader.Find("vexillum/Sprites/Normal"),
           WebPTexturesCache.GetTextureEx("tutorial/texture/point_2"),
           new Vector2(57, 57));
        m_secondPoint.transform.parent = transform;
        m_secondPoint.HotSpotToCenter();
        m_secondPoint.transform.localPosition = new Vector3(1220, 795, -200);
        m_secondPoint.ignoreMouse = true;

        m_arrow = Sprite.Create(
           "arrow", Shader.Find("vexillum/Sprites/Normal"),
           WebPTexturesCache.GetTextureEx("tutorial/texture/arrow"),
           new Vector2(117, 400));
        m_arrow.transform.parent = transform;
        m_arrow.HotSpotToCenter();
        m_arrow.transform.localPosition = new Vector3(1285, 525, -200);
        m_arrow.transform.localScale = new Vector2(1.16f, 1.28f);
        m_arrow.ignoreMouse = true;
    }

    void HideArrow()
    {
        if (m_arrow != null)
        {
            m_arrow.Hide();
        }
        if (m_firstPoint != null) 
        {
            m_firstPoint.Hide();
        }
        if (m_secondPoint != null)
        {
            m_secondPoint.Hide();
        }
    }

    /// <summary>
    /// While the tutorial is incomplete, only the x axis turns, at half speed. For example, (4, 3)
    /// becomes (2, 0).
    /// </summary>
    Vector2 TutorialDeltaChange(Vector2 delta)
    {
        if (!Tutorial.isComplete)
        {            
            delta.y = 0;
            delta.x *= 0.5f;
        }

        return delta;
    }

    #endregion
}
