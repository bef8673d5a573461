// Stand-in for the Android Google Play services binding types that src/Com names.
namespace Com.Google.Android.Gms.Common.Api {
	public class Status { }
	public class GoogleApiClient { }
	public interface PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats {
	public class Stats_LoadPlayerStatsResultObject { }
}
