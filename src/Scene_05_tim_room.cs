/*
 * Runs the room scene where Tim and Laura appear. Clicking Tim reveals Laura and the zoom onto
 * Tim, and clicking Laura's first zone swaps it for her second. Closing a zoom after the clock
 * flag is set runs the exit sequence into the dreamworld. Awake hides the later zones, so at first
 * only Tim, the bedside table, the videocamera tip and the exit portal can be clicked. Start wires
 * the triggers that reveal them in order, and each trigger applies its visual changes on every run
 * but plays its movie only while its task is not complete.
 */
using UnityEngine;

public class Scene_05_tim_room : QuestScene
{
    [SerializeField] private ActiveZone m_portal_04_TimRoomEntrance;
    [SerializeField] private ActiveZone m_zoneZoomBedsideTable;
    [SerializeField] private ActiveZone m_zoneZoomTim;
    [SerializeField] private ActiveZone m_zoneLauraFirst;
    [SerializeField] private ActiveZone m_zoneLauraSecond;
    [SerializeField] private ActiveZone m_zoneTim;
    [SerializeField] private ActiveZone m_zoneTipVideocamera;
    [SerializeField] private Sprite m_layerClock;
    [SerializeField] private CompositionSequence m_lauraIdle;
    [SerializeField] private CompositionSequence m_animationLight;

    public override void Awake()
    {
        base.Awake();
        ShowTipOnClick(m_zoneTipVideocamera, "05_videocamera");
        this.CreateZoomLink(m_zoneZoomBedsideTable, "05_zoom_bedside_table");
        CreateFSZoomLink(m_zoneZoomTim, "05_zoom_tim", Cursor.Type.Zoom);
        this.CreateLevelLink(m_portal_04_TimRoomEntrance, "04_tim_room_entrance", Cursor.Type.MoveLeft);

        // These stay hidden until the Tim trigger shows them, so Tim must be clicked before Laura
        // or the zoom onto Tim can be reached.
        this.m_zoneZoomTim.Hide();
        this.m_zoneLauraFirst.Hide();
        this.m_zoneLauraSecond.Hide();
        this.m_lauraIdle.Hide();
    }

    public override void Start()
    {
        base.Start();

        PlaySound(m_sounds["internoise"]);

        this.PlayRandomAnimation(1f, 4f, this.m_animationLight);

        AddTriggerTask(m_zoneTim, task =>
        {
            m_zoneTim.Hide();
            m_zoneZoomTim.Show();
            m_zoneLauraFirst.Show();
            m_lauraIdle.ShowAndPlay();

            // The movie, its subtitle file and the sound and voice started in its callback share
            // one key set, and the onFinish handler stops the same two clips.
            if (!task.complete)
            {
                var movie = PlayMovie("05_tim_sandman", 38f, "05_tim_sandman.srt", () =>
                {
                    PlaySound(m_sounds["05_tim_sandman_sound"]);
                    PlayVoice(m_sounds["05_tim_sandman_voice"]);
                });

                movie.onFinish += () =>
                {
                    StopSound(m_sounds["05_tim_sandman_sound"]);
                    StopVoice(m_sounds["05_tim_sandman_voice"]);
                };
            }
        }, Cursor.Type.Zoom);

        AddTriggerTask(m_zoneLauraFirst, task =>
        {
            m_zoneLauraFirst.Hide();
            m_zoneLauraSecond.Show();

            if (!task.complete)
            {
                var movie = PlayMovie("05_lora_monologue_1", 13f, "05_lora_monologue_1.srt", () =>
                {
                    PlayVoice(m_sounds["05_lora_monologue_1"]);
                });

                movie.onFinish += () =>
                {
                    StopVoice(m_sounds["05_lora_monologue_1"]);
                };
            }
        }, Cursor.Type.Zoom);

        // This second Laura zone is a plain click handler rather than a task, so its monologue
        // plays again on every click.
        m_zoneLauraSecond.cursor = Cursor.Type.Zoom;
        m_zoneLauraSecond.onMouseClick += mr =>
        {
            var movie = PlayMovie("05_lora_monologue_2", 11f, "05_lora_monologue_2.srt", () =>
            {
                PlayVoice(m_sounds["05_lora_monologue_2"]);
            });

            movie.onFinish += () =>
            {
                StopVoice(m_sounds["05_lora_monologue_2"]);
            };
        };
    }

    public override void OnZoomClose(ZoomScene zoom)
    {
        base.OnZoomClose(zoom);

        // This runs after any zoom closes. Only when the clock_found flag is set does it start the
        // chain: the final monologue, then removal of the alive tools, then the dreamworld
        // cutscene, and finally loading 06_dreamworld_1.
        if (GameState.Has("clock_found"))
        {
            m_layerClock.Hide();

            PlayMovie("05_lora_monologue_2", 12f, "05_lora_monologue_final.srt", () =>
            {
                PlayVoice(m_sounds["05_lora_monologue_final"]);
            }).onFinish = () =>
            {
                StopVoice(m_sounds["05_lora_monologue_final"]);

                // Each tool returned by GetAllAlive is removed by name from the current profile
                // before the cutscene starts.
                var tools = Tools.GetAllAlive();
                foreach (var tool in tools) Profiles.current.RemoveTool(tool.name);

                var movie = PlayMovie("05_cutscene_dreamworld", 17f, () =>
                {
                    PlaySound(m_sounds["05_cutscene_dreamworld"]);
                });

                movie.onFinish += () =>
                {
                    StopSound("05_cutscene_dreamworld");
                    App.LoadLevel("06_dreamworld_1");
                };
            };
        }
    }

    protected override void OnFirstVisit()
    {
        base.OnFirstVisit();
        ShowTip("05_first_visit");
    }
}
