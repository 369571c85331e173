/*
 * Singleton that reports whether the device has any network reachability at all; carrier data and
 * local network both count as connected.
 */
using CommonEngine.Utils;
using UnityEngine;

namespace CommonEngine
{
    public class ConnectionManager : MonoBehaviourSingleton<ConnectionManager>
	{
        public bool HasInternetConnection()
		{
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
	}
}
