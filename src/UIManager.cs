/*
 * Gives every script one shared reference to each window of the scene through GetInstance, which
 * stays null until Awake has stored this object; each window is a field set in the editor.
 */
using UnityEngine;

/// <summary>
/// Holds every window of the scene.
/// </summary>
public class UIManager : MonoBehaviour
{
    static UIManager MyInstance;
    public static UIManager GetInstance { get { return MyInstance; } }

    public UI_Logo m_Logo;
    public UI_Load m_Load;
    public UI_Main m_Main;
    public UI_Game m_Game;
    public UI_Intro m_Intro;
    public UI_Option m_Option;
    public UI_Market m_Market;
    public UI_Clear m_Clear;
    public UI_Board m_Board;
    public UI_GameOver m_GameOver;
    public UI_Message m_Message;
    [Tooltip("확인 팝업")]
    public UI_PauseMessage m_PauseMessage;
    [Tooltip("광고 팝업")]
    public UI_PopupMessage m_PopupMessage;
    [Tooltip("코인 보상창")]
    public UI_Coin m_Coin;
    [Tooltip("일시정지 창")]
    public UI_Pause m_PauseBtn;

    void Awake()
    {
        // A second UIManager would replace the first here.
        MyInstance = this;
    }
}
