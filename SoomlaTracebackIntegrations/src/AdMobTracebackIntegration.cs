/*
 * Reports the AdMob integration's fixed details to the native traceback base class: a lowercase
 * key, a display name, a version string and the iOS and Android binaries it depends on. One shared
 * instance is created lazily.
 */
using Soomla;
using Soomla.Traceback;

namespace Soomla.Traceback.Integrations
{
	public class AdMobTracebackIntegration : NativeTracebackIntegration
	{
		private const string TAG = "SoomlaTraceback AdMobIntegration";

	    private static AdMobTracebackIntegration instance;

		private AdMobTracebackIntegration() {
		}

	    /// <summary>
	    /// Builds the instance on first read and returns the same one afterwards; the private
	    /// constructor blocks other instantiation.
	    /// </summary>
	    private static AdMobTracebackIntegration Instance {
	        get {
	            if (instance == null) {
	                instance = new AdMobTracebackIntegration();
	            }
	            
	            return instance;
	        }
	    }
	    
		public override string GetIntegrationName () {
	    	return "admob";
	    }

		public override string GetIntegrationDisplayName () {
			return "AdMob";
		}

		public override string GetIntegrationVersion () {
			return "4.2.5";
		}
		
		/// <summary>
		/// Lists one iOS static library and one Android jar, in that order.
		/// </summary>
		public override string[] GetDependencies () {
			return new string[] { 
				"Plugins/iOS/SoomlaTraceback/libAdMobTracebackIntegration.a",
				"Plugins/Android/SoomlaTraceback/libs/AdMobTracebackIntegration.jar"
			};
		}

		public override string GetiOSClassName () {
			return "";
		}

		public override string GetAndroidClassName ()
		{
			return "";
		}
	}
}
