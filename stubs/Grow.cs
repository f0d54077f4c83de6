// Plain local stand-in for the Grow sync service (Grow.Highway, Grow.Sync), written from the
// game's callers. Starting it does nothing.

namespace Grow.Highway
{
	public static class GrowHighway
	{
		public static void Initialize()
		{
		}
	}
}

namespace Grow.Sync
{
	public static class GrowSync
	{
		public static void Initialize(bool debugMode, bool useSandbox)
		{
		}
	}
}
