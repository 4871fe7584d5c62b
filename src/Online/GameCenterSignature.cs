/*
 * Game Center signature request that always fails: Generate at once calls the failure callback
 * with a fixed message and never calls the success callback.
 */
using System;
using UnityEngine;

namespace Online
{
    public class GameCenterSignature
    {
        public delegate void OnSucceeded(string PublicKeyUrl, UInt64 timestamp, string signature, string salt, string playerID, string alias, string bundleID);

        public delegate void OnFailed(string Reason);

        public static void Generate(OnSucceeded OnSucceeded, OnFailed OnFailed)
        {
            OnFailed("GameCenter authentication is only available for iOS");
        }
    }
}
