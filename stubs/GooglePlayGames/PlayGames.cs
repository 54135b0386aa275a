// Stand-in for the Google Play Games sign-in service (not its code): Activate does nothing more, and
// the other types are bare declarations that the files under src/GooglePlayGames and src/Com name.
namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static void Activate() { }
    }

    public class TokenClient { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration { }
    public enum CommonStatusCodes { Success = 0 }
    public class PlayerStats { }
    public enum ResponseStatus { Success = 1 }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class TurnBasedMatch { }
    public class Invitation { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public struct SavedGameMetadataUpdate { }
}

namespace GooglePlayGames.BasicApi.Video
{
    public class VideoCapabilities { }
    public class VideoCaptureState { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class PendingResult<R> { }
    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
    public class PlayerStats { }
}
