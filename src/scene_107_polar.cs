/*
 * Snowy polar location. It links to three levels, registers one beholder eye, and shows a tip on
 * the first visit. It also shows two pairs of snow layers according to passage flags that the
 * barrack street scene sets on its first and second visits.
 */
using UnityEngine;

public class Scene_107_polar : QuestScene
{
    [SerializeField]
    private ActiveZone m_portal_108BarrackStreet;
    [SerializeField]
    private ActiveZone m_portal_111Snowmobile;
    [SerializeField]
    private ActiveZone m_zonePortal104;

    // Beholder
    [SerializeField]
    private ActiveZone m_zoneBeholderCome;
    [SerializeField]
    private ActiveZone m_zoneTakeBeholder;

    [SerializeField]
    private Sprite m_layerBehHide;
    [SerializeField]
    private Sprite m_layerBehCome;
    [SerializeField]
    private Sprite m_layerBehIdle;

    // Following
    [SerializeField]
    private Sprite m_layerSnow1Part1;
    [SerializeField]
    private Sprite m_layerSnow1Part2;
    [SerializeField]
    private Sprite m_layerSnow2Part1;
    [SerializeField]
    private Sprite m_layerSnow2Part2;

    public override void Awake()
    {
        base.Awake();

        this.CreateLevelLink(this.m_portal_108BarrackStreet, "108_barrack_street", Cursor.Type.Zoom);
        this.CreateLevelLink(this.m_portal_111Snowmobile, "111_snowmobile", Cursor.Type.Zoom);
        this.CreateLevelLink(this.m_zonePortal104, "104_dump_green", Cursor.Type.MoveDown);

        // Eye id 200 is the only eye registered in this scene, which matches the level count of 1.
        Beholder.AddBeholderEye(name, 200, this.m_zoneBeholderCome, this.m_layerBehHide, this.m_layerBehCome, this.m_zoneTakeBeholder, this.m_layerBehIdle);
        Beholder.SetLevelBeholdersCount(name, 1);
    }

    public override void Start()
    {
        base.Start();

        this.ValidateLayers();
    }

    protected override void OnFirstVisit()
    {
        base.OnFirstVisit();
        this.ShowTip("107_polar_first_visit");
    }

    /// <summary>
    /// Each snow pair is shown only when its passage flag is set: pair 1 after the first trip to
    /// barrack street, pair 2 after the second. Both pairs are hidden before that.
    /// </summary>
    private void ValidateLayers()
    {
        if (!GameState.Has("107_second_passage"))
        {
            this.m_layerSnow2Part1.Hide();
            this.m_layerSnow2Part2.Hide();
        }
        else
        {
            this.m_layerSnow2Part1.Show();
            this.m_layerSnow2Part2.Show();
        }

        if (!GameState.Has("107_first_passage"))
        {
            this.m_layerSnow1Part1.Hide();
            this.m_layerSnow1Part2.Hide();
        }
        else
        {
            this.m_layerSnow1Part1.Show();
            this.m_layerSnow1Part2.Show();
        }
    }
}
