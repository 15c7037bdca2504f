// Stand-in for the PlayFab SDK's shared model types (not served by any registry): the ones PlayStreamModels.cs names; nothing reads their members.
namespace PlayFab.PlayStreamModels
{
    public enum AzureRegion { }
    public enum BuildRegionStatus { }
    public enum MultiplayerServerState { }
    public enum GenericErrorCodes { }
    public enum OperationTypes { }
    public enum ContinentCode { }
    public enum CountryCode { }
    public enum PushNotificationPlatform { }
    public enum LoginIdentityProvider { }
    public enum EmailVerificationStatus { }

    public class ScriptExecutionError
    {
    }

    public class LogStatement
    {
    }
}
