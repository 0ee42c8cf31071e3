// The engine stand-in and the game keep static state (scenes, singletons, GAME_DATA): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
