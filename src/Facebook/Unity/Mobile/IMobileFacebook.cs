/*
 * Mobile-only extension of IFacebook adding AppInvite, which takes two URIs, and
 * FetchDeferredAppLink. Each reports back through a typed callback. ShareDialogMode can be read
 * and set.
 */
namespace Facebook.Unity.Mobile
{
    using System;

    internal interface IMobileFacebook : IFacebook
    {
        void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback);

        void FetchDeferredAppLink(FacebookDelegate<IAppLinkResult> callback);

        ShareDialogMode ShareDialogMode { get; set; }
    }
}
