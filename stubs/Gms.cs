// Stand-in for the Google Play services type that src/Com/Google/Android/Gms/Common/Api/Result.cs names;
// nothing calls into it.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
}
