/*
 * Runs the chess board view reached from the dreamworld hub. It registers beholder eye 4 as this
 * scene's only eye and wires the back portal, the dreamworld 3 portal and the chess minigame link.
 * It then applies progress flags once, in Start. Once the pieces are inserted, every chess layer
 * is shown. A completed game hides the minigame link and, after a one-second timer, plays the
 * victory animation before showing the dreamworld 3 portal.
 */
using UnityEngine;

public class Scene_06_zoom_chess_board : QuestScene
{
    [SerializeField] private CompositionSequence m_animPlatformIdle;
    [SerializeField] private CompositionSequence m_animVictory;
    [SerializeField] private CompositionElement m_beholderHide;
    [SerializeField] private CompositionElement m_beholderCome;
    [SerializeField] private CompositionElement m_beholderIdle;
    [SerializeField] private ActiveZone m_portalBack;
    [SerializeField] private ActiveZone m_portal_Dreamworld_3;
    [SerializeField] private ActiveZone m_portal_06_mg_chess;
    [SerializeField] private ActiveZone m_zoneBeholderHide;
    [SerializeField] private ActiveZone m_zoneBeholderIdle;
    [SerializeField] private CompositionElement[] m_layerChess;

    public override void Awake()
    {
        base.Awake();
        m_portal_Dreamworld_3.Hide();
        m_animVictory.StopAndHide();

        foreach (var chess in m_layerChess)
        {
            chess.Hide();
        }
    }
    public override void Start()
    {
        base.Start();
        PlayInternoise(m_sounds["internoise"]);

        Beholder.AddBeholderEye(this.name, 4, m_zoneBeholderHide, m_beholderHide, m_beholderCome, m_zoneBeholderIdle, m_beholderIdle);
        Beholder.SetLevelBeholdersCount(this.name, 1);

        CreateLevelLink(m_portalBack, "06_dreamworld_1", Cursor.Type.MoveDown);
        CreateLevelLink(m_portal_Dreamworld_3, "13_dreamworld_3");
        CreateMGLink(m_portal_06_mg_chess, "06_mg_chess", Cursor.Type.Zoom);

        this.ValidateLayers();
    }

    void ValidateLayers()
    {
        if (GameState.Has("06_mg_chess_inserted"))
        {
            foreach (var chess in m_layerChess)
            {
                chess.Show();
            }
        }

        if (GameState.Has("06_mg_chess_complete"))
        {
            this.m_portal_06_mg_chess.Hide();

            // ValidateLayers runs only from Start, so the delayed victory animation plays on each
            // entry while the completion flag is set. The portal stays hidden until that animation
            // finishes.
            AddTimer(1f, timer =>
            {
                this.m_animPlatformIdle.Hide();
                PlayAnimWithSound(m_animVictory, m_sounds["victory"]).onFinish = a =>
                {
                    this.m_portal_Dreamworld_3.Show();
                };
            });
        }
    }
}
