// Stand-in for the AdMob ads plug-in's AdmobAdAgent (the component that passes the ad
// network's answers to the game as events; not available here). There is no network: the
// answers to AdmobAd's requests are queued and delivered by this component one frame later.

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Raises the ads events. A request made in one frame is answered in the Update of a later frame,
/// with a line "Ads: ..." written by Debug.Log.
/// </summary>
public class AdmobAdAgent : MonoBehaviour
{
    // The two "failed" events are never raised: with no network there is nothing to fail.
#pragma warning disable 0067
    public static event Action<string> OnFailedToReceiveAd;
    public static event Action<string> OnFailedToReceiveAdInterstitial;
#pragma warning restore 0067

    public static event Action OnReceiveAd;
    public static event Action OnAdShown;
    public static event Action OnAdHidden;
    public static event Action OnLeaveApplication;

    public static event Action OnReceiveAdInterstitial;
    public static event Action OnPresentScreenInterstitial;
    public static event Action OnDismissScreenInterstitial;
    public static event Action OnLeaveApplicationInterstitial;

    private class PendingAnswer
    {
        public float askedAt;
        public string line;
        public Action raise;
    }

    private static readonly List<PendingAnswer> pending = new List<PendingAnswer>();
    private static AdmobAdAgent agent;

    /// <summary>
    /// Puts the agent on go, once: nothing is added while an agent lives. If the last agent was
    /// destroyed (a new scene), the new one replaces it and the old one's unanswered requests are
    /// dropped.
    /// </summary>
    public static void RetainGameObject(ref bool found, GameObject go)
    {
        if (found && agent)
        {
            return;
        }
        if (!ReferenceEquals(agent, null) && !agent)
        {
            pending.Clear();
        }
        AdmobAdAgent existing = go.GetComponent<AdmobAdAgent>();
        agent = existing ? existing : go.AddComponent<AdmobAdAgent>();
        found = true;
    }

    /// <summary>
    /// For tests: the user clicks the interstitial (true) or the banner (false) and leaves the
    /// application; the event is raised at once.
    /// </summary>
    public static void ReportClick(bool interstitial)
    {
        if (interstitial)
        {
            Debug.Log("Ads: interstitial clicked");
            if (OnLeaveApplicationInterstitial != null)
            {
                OnLeaveApplicationInterstitial();
            }
        }
        else
        {
            Debug.Log("Ads: banner clicked");
            if (OnLeaveApplication != null)
            {
                OnLeaveApplication();
            }
        }
    }

    /// <summary>
    /// Queues an answer for a later frame.
    /// </summary>
    internal static void Answer(string line, Action raise)
    {
        pending.Add(new PendingAnswer { askedAt = Time.time, line = line, raise = raise });
    }

    internal static void RaiseReceiveAd()
    {
        if (OnReceiveAd != null) OnReceiveAd();
    }

    internal static void RaiseAdShown()
    {
        if (OnAdShown != null) OnAdShown();
    }

    internal static void RaiseAdHidden()
    {
        if (OnAdHidden != null) OnAdHidden();
    }

    internal static void RaiseReceiveAdInterstitial()
    {
        if (OnReceiveAdInterstitial != null) OnReceiveAdInterstitial();
    }

    internal static void RaisePresentScreenInterstitial()
    {
        if (OnPresentScreenInterstitial != null) OnPresentScreenInterstitial();
    }

    internal static void RaiseDismissScreenInterstitial()
    {
        if (OnDismissScreenInterstitial != null) OnDismissScreenInterstitial();
    }

    /// <summary>
    /// Delivers, in the order asked, every answer asked in an earlier frame (Time.time differs:
    /// it is the same all through one frame). Answers asked meanwhile wait for the next frame.
    /// </summary>
    private void Update()
    {
        if (this != agent)
        {
            return;
        }
        float now = Time.time;
        List<PendingAnswer> due = pending.FindAll(p => p.askedAt != now);
        if (due.Count == 0)
        {
            return;
        }
        pending.RemoveAll(p => p.askedAt != now);
        foreach (PendingAnswer answer in due)
        {
            Debug.Log("Ads: " + answer.line);
            answer.raise();
        }
    }
}
