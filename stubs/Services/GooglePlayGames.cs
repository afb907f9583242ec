// Stand-in for the sign-in service (GooglePlayGames): nobody signs in here, so there is no user image.
namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }
        public static PlayGamesPlatform Activate() { return new PlayGamesPlatform(); }
        public string GetUserImageUrl() { return null; }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames() { return this; }
            public Builder RequestEmail() { return this; }
            public Builder RequestServerAuthCode(bool forceRefresh) { return this; }
            public Builder RequestIdToken() { return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}
