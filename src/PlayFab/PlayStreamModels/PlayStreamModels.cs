/*
 * Serializable data classes for event payloads and related records: multiplayer server VM, build
 * and certificate events, matchmaking tickets, cloud script results, client sessions, cart items,
 * leaderboard sources, player location, linked accounts, statistics and contact info. They hold
 * public fields only, with no methods, and are marked [Serializable] for serializers that honor
 * that attribute. Nullable value types such as bool?, DateTime? and enum fields can be left empty.
 * Plain value types always hold a value, defaulting to zero, false, DateTime.MinValue or the
 * enum's zero value when unset.
 */
using System;
using System.Collections.Generic;

namespace PlayFab.PlayStreamModels
{
    [Serializable]
    public class ExecuteCloudScriptResult
    {
        public int APIRequestsIssued;
        public ScriptExecutionError Error;
        public double ExecutionTimeSeconds;
        public string FunctionName;
        /// <summary>
        /// Typed object, so it can hold any result, and a reader must check or cast its type.
        /// </summary>
        public object FunctionResult;
        /// <summary>
        /// Nullable, so it can be true, false or unset.
        /// </summary>
        public bool? FunctionResultTooLarge;
        public int HttpRequestsIssued;
        public List<LogStatement> Logs;
        public bool? LogsTooLarge;
        /// <summary>
        /// Unsigned, so it cannot be negative.
        /// </summary>
        public uint MemoryConsumedBytes;
        public double ProcessorTimeSeconds;
        public int Revision;
    }

    [Serializable]
    public class Member
    {
        public string EntityId;
        public string EntityType;
    }

    [Serializable]
    public class RolePropertyValues
    {
        public string RoleName;
    }

    [Serializable]
    public class GroupPropertyValues
    {
        public string AdminRoleId;
        public string GroupName;
        public string MemberRoleId;
    }

    [Serializable]
    public class MultiplayerServerVmUnhealthyEventPayload
    {
        public string BuildId;
        public string HealthStatus;
        /// <summary>
        /// Region is nullable here and in the other VM payloads, so a payload can carry no region.
        /// </summary>
        public AzureRegion? Region;
        public string VmId;
    }

    [Serializable]
    public class EntityKey
    {
        public string Id;
        public string Type;
        /// <summary>
        /// Marked obsolete with the error flag set, so any code that uses this field fails to
        /// compile; Type is the field to use.
        /// </summary>
        [Obsolete("Use 'Type' instead", true)]
        public string TypeString;
    }

    [Serializable]
    public class MultiplayerServerVmUnassignmentStartedEventPayload
    {
        public double AssignmentDurationMs;
        public string BillingAssignmentCorrelationId;
        public string BuildId;
        public AzureRegion? Region;
        public string SessionId;
        /// <summary>
        /// Non-nullable, so an unset timestamp reads as DateTime.MinValue rather than empty.
        /// </summary>
        public DateTime UnassignmentEventTimestamp;
        public string VmId;
        public string VmOs;
    }

    [Serializable]
    public class MultiplayerServerVmAssignedEventPayload
    {
        public DateTime AssignmentEventTimestamp;
        public string BillingAssignmentCorrelationId;
        public string BuildId;
        public AzureRegion? Region;
        public string SessionId;
        public string VmId;
    }

    [Serializable]
    public class MultiplayerServerBuildRegionStatusChangedEventPayload
    {
        public string BuildId;
        public double MinutesInOldStatus;
        /// <summary>
        /// Both statuses are nullable, so either side of the change can be left empty.
        /// </summary>
        public BuildRegionStatus? NewStatus;
        public BuildRegionStatus? OldStatus;
        public AzureRegion? Region;
    }

    [Serializable]
    public class MultiplayerServerStateChangedEventPayload
    {
        public string BuildId;
        public MultiplayerServerState? NewState;
        public MultiplayerServerState? OldState;
        public AzureRegion? Region;
        public string SessionId;
        public string VmId;
    }

    [Serializable]
    public class MultiplayerServerCertificateDeletedEventPayload
    {
        public string CertificateName;
    }

    [Serializable]
    public class MultiplayerServerRequestedEventPayload
    {
        public AzureRegion? AllocatedRegion;
        /// <summary>
        /// Nullable int, so the ranking can be left empty.
        /// </summary>
        public int? AllocatedRegionPreferenceRanking;
        public string BuildId;
        public GenericErrorCodes? ErrorCode;
        /// <summary>
        /// A reference type, so it is null unless set; it may also hold no entries.
        /// </summary>
        public List<AzureRegion> PreferredRegions;
        public string ServerId;
        public string SessionId;
    }

    [Serializable]
    public class MultiplayerServerVmRemoteUserDeletedEventPayload
    {
        public string BuildId;
        public string Username;
        public string VmId;
    }

    [Serializable]
    public class MultiplayerServerVmRemoteUserCreatedEventPayload
    {
        /// <summary>
        /// ExpirationTime is nullable, unlike the plain DateTime timestamps in the VM assignment
        /// payloads.
        /// </summary>
        public DateTime? ExpirationTime;
        public string Username;
        public string VmId;
    }

    [Serializable]
    public class MultiplayerServerCertificateUploadedEventPayload
    {
        public string CertificateName;
    }

    [Serializable]
    public class MultiplayerServerGameAssetDeletedEventPayload
    {
        public string AssetFileName;
    }

    [Serializable]
    public class MultiplayerServerBuildDeletedEventPayload
    {
        public string BuildId;
    }

    [Serializable]
    public class BuildRegion
    {
        /// <summary>
        /// Server counts are plain ints, zero when unset.
        /// </summary>
        public int MaxServers;
        public AzureRegion? Region;
        public int StandbyServers;
    }

    [Serializable]
    public class MultiplayerServerBuildRegionUpdatedEventPayload
    {
        public string BuildId;
        public List<BuildRegion> BuildRegions;
    }

    [Serializable]
    public class MultiplayerServerCreateBuildInitiatedEventPayload
    {
        public string BuildId;
        public string BuildName;
        public DateTime? CreationTime;
        /// <summary>
        /// Free-form string pairs, null unless set.
        /// </summary>
        public Dictionary<string, string> Metadata;
    }

    [Serializable]
    public class MatchmakingTicketCompletePayload
    {
        public string CancellationReason;
        /// <summary>
        /// Completion and creation times always hold a value, unlike the nullable SubmissionTime.
        /// </summary>
        public DateTime CompletionTime;
        public DateTime CreationTime;
        public string QueueName;
        public string Result;
        public DateTime? SubmissionTime;
        public List<EntityKey> TicketEntities;
        public string TicketId;
    }

    [Serializable]
    public class ObjectSet
    {
        /// <summary>
        /// Typed object, so it holds a value of any type; Operation is nullable and may be unset.
        /// </summary>
        public object DataObject;
        public string Name;
        public OperationTypes? Operation;
    }

    [Serializable]
    public class ClientFocusChangePayload
    {
        public string ClientSessionID;
        public DateTime? EventTimestamp;
        public string FocusID;
        /// <summary>
        /// Non-nullable, so it is always true or false, and false when unset.
        /// </summary>
        public bool FocusState;
        public double FocusStateDuration;
    }

    [Serializable]
    public class ClientSessionStartPayload
    {
        public string ClientSessionID;
        public string DeviceModel;
        public string DeviceType;
        public string OS;
        public string UserID;
    }

    [Serializable]
    public class CartItem
    {
        public string Description;
        public string DisplayName;
        public string ItemClass;
        public string ItemId;
        public string ItemInstanceId;
        /// <summary>
        /// Three dictionaries from string keys to unsigned amounts, so no price or amount can be
        /// negative.
        /// </summary>
        public Dictionary<string, uint> RealCurrencyPrices;
        public Dictionary<string, uint> VCAmount;
        public Dictionary<string, uint> VirtualCurrencyPrices;
    }

    [Serializable]
    public class StatisticLeaderboardSource
    {
        /// <summary>
        /// Unsigned id alongside the name.
        /// </summary>
        public uint StatisticId;
        public string StatisticName;
    }

    [Serializable]
    public class LeaderboardSource
    {
        /// <summary>
        /// Wraps a single statistic source in its own field.
        /// </summary>
        public StatisticLeaderboardSource Statistic;
    }

    [Serializable]
    public class CouponGrantedInventoryItem
    {
        public string CatalogVersion;
        public string InstanceId;
        public string ItemId;
    }

    [Serializable]
    public class PlayerLocation
    {
        public string City;
        /// <summary>
        /// Unlike in EventLocation, these enum fields are non-nullable, so they always hold a
        /// value, the enum's zero value when unset.
        /// </summary>
        public ContinentCode ContinentCode;
        public CountryCode CountryCode;
        public double? Latitude;
        public double? Longitude;
    }

    [Serializable]
    public class AdCampaignAttribution
    {
        public DateTime AttributedAt;
        public string CampaignId;
        public string Platform;
    }

    [Serializable]
    public class PushNotificationRegistration
    {
        public string NotificationEndpointARN;
        public PushNotificationPlatform? Platform;
    }

    [Serializable]
    public class PlayerLinkedAccount
    {
        public string Email;
        public LoginIdentityProvider? Platform;
        public string PlatformUserId;
        public string Username;
    }

    [Serializable]
    public class PlayerStatistic
    {
        public string Id;
        public string Name;
        /// <summary>
        /// Value and version are both plain ints, zero when unset.
        /// </summary>
        public int StatisticValue;
        public int StatisticVersion;
    }

    [Serializable]
    public class ContactEmailInfo
    {
        public string EmailAddress;
        public string Name;
        public EmailVerificationStatus? VerificationStatus;
    }

    [Serializable]
    public class NameIdentifier
    {
        public string Id;
        public string Name;
    }

    [Serializable]
    public class EventLocation
    {
        public string City;
        public ContinentCode? ContinentCode;
        public CountryCode? CountryCode;
        /// <summary>
        /// Latitude and longitude are nullable in both location classes, so coordinates can be
        /// absent.
        /// </summary>
        public double? Latitude;
        public double? Longitude;
    }

    /// <summary>
    /// Has the same fields as NameIdentifier but is a separate type, so the two cannot be assigned
    /// to each other.
    /// </summary>
    [Serializable]
    public class NameId
    {
        public string Id;
        public string Name;
    }

    [Serializable]
    public class PlayStreamEventHistory
    {
        public string ParentEventId;
        public string ParentTriggerId;
        /// <summary>
        /// A plain bool, false unless set.
        /// </summary>
        public bool TriggeredEvents;
    }
}
