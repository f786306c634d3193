/*
 * Stand-in for Plugin.Fingerprint on a phone's fingerprint sensor. The sensor has no enrolled
 * finger unless the host enrols one (FingerprintSensor.Enroll). With one enrolled, a prompt stays
 * on the screen until the user touches the sensor with the enrolled finger (authenticated), with
 * another finger (failed), taps the fallback (fallback requested) or cancels.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.StandIn;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint.Abstractions
{
    public enum FingerprintAuthenticationResultStatus { Unknown, Succeeded, FallbackRequested, Failed, Canceled, TooManyAttempts, UnknownError, NotAvailable, Denied }

    public class FingerprintAuthenticationResult
    {
        public bool Authenticated => Status == FingerprintAuthenticationResultStatus.Succeeded;
        public FingerprintAuthenticationResultStatus Status { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class AuthenticationRequestConfiguration
    {
        public AuthenticationRequestConfiguration(string reason) { Reason = reason; }
        public string Reason { get; }
        public bool AllowAlternativeAuthentication { get; set; }
        public string FallbackTitle { get; set; }
        public string CancelTitle { get; set; } = "Cancel";
    }

    public interface IFingerprint
    {
        Task<FingerprintAuthenticationResult> AuthenticateAsync(string reason, CancellationToken cancellationToken = default);
        Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig, CancellationToken cancellationToken = default);
    }
}

namespace Plugin.Fingerprint
{
    /// <summary>The phone's sensor, as the host sets it up.</summary>
    public static class FingerprintSensor
    {
        public const string EnrolledFinger = "Touch with the enrolled finger";
        public const string OtherFinger = "Touch with another finger";

        public static bool HasEnrolledFinger { get; set; }

        public static void Enroll() => HasEnrolledFinger = true;
    }

    public static class CrossFingerprint
    {
        static Func<Activity> activityResolver;

        public static IFingerprint Current { get; } = new FingerprintImplementation();

        public static void SetCurrentActivityResolver(Func<Activity> resolver) => activityResolver = resolver;

        sealed class FingerprintImplementation : IFingerprint
        {
            public Task<FingerprintAuthenticationResult> AuthenticateAsync(string reason, CancellationToken cancellationToken = default) =>
                AuthenticateAsync(new AuthenticationRequestConfiguration(reason), cancellationToken);

            /// <summary>
            /// The cancellation token is ignored in this stub, so the prompt stays until it is
            /// answered; the plugin instead stops authenticating and returns Canceled when the
            /// token is cancelled.
            /// </summary>
            public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration config, CancellationToken cancellationToken = default)
            {
                if (activityResolver?.Invoke() == null)
                    throw new InvalidOperationException("The current activity can not be resolved. Call CrossFingerprint.SetCurrentActivityResolver first.");
                if (!FingerprintSensor.HasEnrolledFinger)
                    return Task.FromResult(new FingerprintAuthenticationResult { Status = FingerprintAuthenticationResultStatus.NotAvailable, ErrorMessage = "No fingerprint is enrolled." });

                var result = new TaskCompletionSource<FingerprintAuthenticationResult>(TaskCreationOptions.RunContinuationsAsynchronously);
                var choices = new List<string> { FingerprintSensor.EnrolledFinger, FingerprintSensor.OtherFinger, config.CancelTitle };
                if (config.AllowAlternativeAuthentication && !string.IsNullOrEmpty(config.FallbackTitle))
                    choices.Add(config.FallbackTitle);
                AndroidSystem.Current.ShowPrompt(config.Reason, choices, choice =>
                {
                    // One touch with another finger ends the request as Failed here, while
                    // Android's fingerprint API keeps listening after a finger it does not
                    // recognise, until the user succeeds, cancels or is locked out.
                    var status = choice == FingerprintSensor.EnrolledFinger ? FingerprintAuthenticationResultStatus.Succeeded
                        : choice == FingerprintSensor.OtherFinger ? FingerprintAuthenticationResultStatus.Failed
                        : choice == config.CancelTitle ? FingerprintAuthenticationResultStatus.Canceled
                        : FingerprintAuthenticationResultStatus.FallbackRequested;
                    result.SetResult(new FingerprintAuthenticationResult { Status = status });
                });
                return result.Task;
            }
        }
    }
}
