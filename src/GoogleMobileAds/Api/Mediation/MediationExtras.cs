using System.Collections.Generic;

namespace GoogleMobileAds.Api.Mediation
{
    abstract public class MediationExtras
    {
        public MediationExtras()
        {
            // Starts empty, so subclasses can add keys without a null check. The protected setter
            // means only subclasses can replace the dictionary.
            Extras = new Dictionary<string, string>();
        }

        /// <summary>
        /// Android mediation extra builder class name.
        /// </summary>
        abstract public string AndroidMediationExtraBuilderClassName { get; }

		/// <summary>
		/// iOS mediation extra builder class name.
		/// </summary>
		abstract public string IOSMediationExtraBuilderClassName { get; }

		public Dictionary<string, string> Extras { get; protected set; }

    }
}
