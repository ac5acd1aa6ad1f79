/// <summary>
/// The game's enums, grouped in one class.
/// </summary>
public class EnumKind
{
    // 퀘스트 진행 상태
    public enum QuestClearType { NONE, PROGRESS, CLEAR, GETREWARD }

    // 인트로를 연 곳: 첫 게임 시작 또는 도움말
    public enum IntroOpenState { Start_Intro, HELP }

    // 길 방향
    public enum RoadDirect { NONE, LEFT, RIGHT }

    // 패턴 블럭의 조작 방향
    public enum PatternBlock { NONE, LEFT, RIGHT }

    // 조작 블럭 이동 방향
    public enum CBlockNormalize { LEFT, RIGHT, R_UP, R_DOWN, L_UP, L_DOWN }

    // 블러그창 종류
    public enum BoardUIState { TERM, REVIEW, INF, HELP, MYINFO }

    // 상점 탭
    public enum MarketState { MARKET, COIN, APP }
}
