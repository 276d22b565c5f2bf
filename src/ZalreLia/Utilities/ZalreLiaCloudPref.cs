/*
 * Installs a ZalreLiaCloudPref as PluginsCloudPref.instance; its sync override ignores the
 * incoming cloud data.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZalreLia.Utilities
{
    public class ZalreLiaCloudPref : PluginsCloudPref
    {
        internal static void Initialize()
        {
            //cloud variables setup
            PluginsCloudPref.instance = new ZalreLiaCloudPref();
        }

        protected override void SyncDataWithCloudPref(Dictionary<string, object> cloudDataDict)
        {
            
        }
    }
}
