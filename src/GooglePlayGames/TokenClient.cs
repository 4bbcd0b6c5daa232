/*
 * Declares token access for a player: email and access token read directly, email and ID token
 * delivered through callbacks, plus a rationale setter.
 */
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    internal interface TokenClient
    {
        string GetEmail();
        void GetEmail(Action<CommonStatusCodes, string> callback);
        string GetAccessToken();

        void GetIdToken(String serverClientId,
            Action<String> idTokenCallback);

        void SetRationale(string rationale);
    }
}
