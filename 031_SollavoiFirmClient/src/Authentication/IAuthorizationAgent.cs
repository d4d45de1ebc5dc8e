/*
 * Defines an OAuth2 agent that builds a user authorization URI and turns the returned redirect URL
 * into authorization state.
 */
using DotNetOpenAuth.OAuth2;
using System;

namespace Sollavo.iFirm.Client.Authentication {
    public interface IAuthorizationAgent
    {
        Uri EndPoint { get; }
        Uri RequestUserAuthorization(IAuthorizationState state);
        IAuthorizationState ProcessUserAuthorization(Uri redirectUrl, IAuthorizationState state = null);
    }
}
