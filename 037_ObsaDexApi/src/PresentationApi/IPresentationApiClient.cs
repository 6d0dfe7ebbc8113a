namespace ObsaDex.Api.PresentationApi
{
    using System = global::System;

using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
    
#nullable enable

#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
#pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
#pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
#pragma warning disable 1573 // Disable "CS1573: Parameter '...' has no matching param tag in the XML comment for ...
#pragma warning disable 1591 // Disable "CS1591: Missing XML comment for publicly visible type or member ..."
#pragma warning disable 8073 // Disable "CS8073: The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
#pragma warning disable 3016 // Disable "CS3016: Arrays as attribute arguments is not CLS-compliant"
#pragma warning disable 8603 // Disable "CS8603: Possible null reference return"
#pragma warning disable 8604 // Disable "CS8604: Possible null reference argument for parameter"
#pragma warning disable 8625 // Disable "CS8625: Cannot convert null literal to non-nullable reference type"
#pragma warning disable 8765 // Disable "CS8765: Nullability of type of parameter doesn't match overridden member (possibly because of nullability attributes)."
#pragma warning disable 168 // Disable "CS0168: The variable 'variable' is declared but never used"
#pragma warning disable 219 // Disable "CS0219: The variable 'variable' is assigned but its value is never used"
#pragma warning disable 612 // Disable "CS0612: '...' is obsolete"
#pragma warning disable 6068 // Disable "CS6068: The QName is not build into the framework: .NETCoreApp,Version=v8.0"

#pragma warning disable 162

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IPresentationApiClient
    {
        System.Threading.Tasks.Task<AccessPhraseResponse> CreateNewAccessPhraseAsync(CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<UserResponse2> GetUserAsync(string identifier, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<UserProfileResponseModel> GetUserProfileAsync(string identifier, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<UserProfileResponseModel>> GetUserProfilesAsync(string on_Behalf_Of, System.Collections.Generic.IEnumerable<string>? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<LoginState> GetLoginStateAsync(string? on_Behalf_Of = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ValueTuple_2OfStringAndString>> UserClaimsAsync(string? on_Behalf_Of = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RequestActivationAsync(RequestVerificationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SetOrganizationNameAsync(string on_Behalf_Of, AdminConfigurationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AccessControlStrategy> GetAccessControlStrategyAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AddAllowedDomainAsync(string on_Behalf_Of, AdminConfigurationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RemoveAllowedDomainAsync(string on_Behalf_Of, AdminConfigurationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ToggleCreationRestrictedAsync(string on_Behalf_Of, AdminConfigurationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ToggleYouTubeEnabledAsync(string on_Behalf_Of, AdminConfigurationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ToggleViewersCanCopyMediaAsync(string on_Behalf_Of, AdminConfigurationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ToggleViewersCanDownloadMediaAsync(string on_Behalf_Of, AdminConfigurationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ToggleViewersCanShareMediaAsync(string on_Behalf_Of, AdminConfigurationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FeatureSwitchResponse> GetFeatureSwitchAsync(string featureSwitchName, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FeatureSwitchResponse> ToggleFeatureSwitchAsync(string on_Behalf_Of, AdminConfigurationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FeatureSwitchResponse> SetClientFeatureSwitchFiltersAsync(string on_Behalf_Of, FeatureSwitchFiltersRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SetDefaultContentPrivacyAsync(string on_Behalf_Of, AdminChangePrivacyRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FeatureSwitchResponse> UpdateFeatureSwitchAsync(string on_Behalf_Of, AdminConfigurationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SetCaptionEditorCdnEndpointAsync(string on_Behalf_Of, AdminConfigurationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SetSmartplayerCdnEndpointAsync(string on_Behalf_Of, AdminConfigurationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SetWebEditorCdnEndpointAsync(string on_Behalf_Of, AdminConfigurationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteZoomAccountAsync(string on_Behalf_Of, DeleteZoomAccountRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SetCustomTosHtmlAsync(string on_Behalf_Of, AdminConfigurationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SetCustomerLinkAsync(string on_Behalf_Of, CustomerLinkRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteUserAsync(string on_Behalf_Of, DeleteUserRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task TransferUserContentAsync(string on_Behalf_Of, TransferUserContentRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<string>> BulkTransferContentAsync(string on_Behalf_Of, BulkTransferContentRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteUserListAsync(string on_Behalf_Of, DeleteUserListRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AdminApiResult> PrepareDeleteUserListAsync(string on_Behalf_Of, PrepareDeleteUserListRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileResponse> DownloadUserListAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AggregateAdminAnalyticsResponse> UserActivityAsync(string on_Behalf_Of, System.DateTime? start = null, System.DateTime? end = null, string? format = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AggregateAdminAnalyticsResponse> MediaCountAsync(string on_Behalf_Of, System.DateTime? start = null, System.DateTime? end = null, string? format = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AggregateAdminAnalyticsResponse> MediaViewsAsync(string on_Behalf_Of, System.DateTime? start = null, System.DateTime? end = null, string? format = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<BillingCyclesResponse> BillingCyclesAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<BillingCyclesResponse> AddBillingCycleAsync(string on_Behalf_Of, BillingCycleRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<BillingCyclesResponse> CurrentBillingCycleAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<BillingCyclesResponse> UpdateBillingCycleAsync(string id, string on_Behalf_Of, BillingCycleRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteBillingCycleAsync(string id, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<PaginatedResponse_1OfMediaRecord> MediaAsync(string on_Behalf_Of, string? query = null, int? take = null, int? skip = null, string? sort = null, string? privacy = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<PaginatedResponse_1OfBaseUserExtended> UsersAsync(string on_Behalf_Of, string? role = null, string? query = null, int? skip = null, int? take = null, string? orderBy = null, bool? descending = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<UserAnalyticsSummaryResponse> UserAnalyticsAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CaptionTrack> GetCaptionsAsync(string mediaId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SaveCaptionTrackAsync(string mediaId, string on_Behalf_Of, CaptionTrack? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CaptionStatistics> GetCaptionStatisticsAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CaptioningStatus> GetStatusAsync(string mediaId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteCaptionTrackAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PublishCaptionTrackAsync(string mediaId, string on_Behalf_Of, CaptionTrack? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task CallbackAsync(string on_Behalf_Of, CaptionJobResponse? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CaptionActivityResponse> GetStatusesWithStateAndViewAsync(string on_Behalf_Of, int? skip = null, int? take = null, string? state = null, string? view = null, string? orderBy = null, bool? descending = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ThirdPartyStatusResponse> GetThirdPartyStatusAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AssignCaptionerForMediaAsync(string mediaId, string emailAddress, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ClearCaptionerForMediaAsync(string mediaId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CommentResponse> UpdateCommentAsync(string commentId, string? on_Behalf_Of = null, CommentReplyRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteCommentAsync(string commentId, string? on_Behalf_Of = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ReactionResponse> LikeCommentAsync(string commentId, string? on_Behalf_Of = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UnlikeCommentAsync(string commentId, string? on_Behalf_Of = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CommentResponse> AddCommentReplyAsync(string commentId, string? on_Behalf_Of = null, CommentReplyRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FullCommentResponse> UpdateResolutionAsync(string commentId, string? on_Behalf_Of = null, CommentResolutionRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CreateConversationResponse> CreateConversationAsync(string on_Behalf_Of, CreateConversationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GetConversationsResponse> GetConversationsAsync(string mediaHash, string on_Behalf_Of, string? versionId = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GetConversationSummaryResponse> GetConversationSummaryAsync(string conversationHash, string mediaHash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<LightFileWrapper> GetConversationCsvAsync(string mediaHash, string conversationHash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileResponse> GetMediaConversationsCsvAsync(string mediaHash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<BaseConversation> UpdateConversationAsync(string mediaHash, string conversationHash, string on_Behalf_Of, UpdateConversationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteConversationAsync(string mediaHash, string conversationHash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ClearConversationCommentsAsync(string mediaHash, string conversationHash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FullCommentResponse> AddCommentAsync(string conversationId, string? on_Behalf_Of = null, CommentRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CommentsResponse> GetConversationCommentsAsync(string conversationId, string? on_Behalf_Of = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ClearConversationCommentsForMediaAsync(string mediaHash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ConversationSubscriptionResponse> IsSubscribedToConversationAsync(string conversationId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SubscribeToConversationAsync(string conversationId, string subscribed, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteReactionAsync(string conversationId, string reactionId, string? on_Behalf_Of = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ConversationReactionResponse> CreateReactionAsync(string conversationId, string? on_Behalf_Of = null, CreateReactionRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ConversationReactionResponse>> GetReactionsForConversationAsync(string conversationId, string? on_Behalf_Of = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CustomerMessageResponse> GetCustomerMessageAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SetCustomerMessageAsync(string on_Behalf_Of, CustomerMessage? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteCustomerMessageAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateProgressAsync(string on_Behalf_Of, UpdateProgressDetails? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateProgress2Async(string on_Behalf_Of, UpdateProgressDetails? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ThumbnailProgressAsync(string on_Behalf_Of, PreviewThumbnailProgressDetails? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ProjectMediaProgressAsync(string on_Behalf_Of, UpdateProgressDetails? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ProjectSourceProgressDetailsAsync(string on_Behalf_Of, UpdateProgressDetails? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SourceImportProgressAsync(string on_Behalf_Of, UpdateProgressDetails? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task CancelEncodeJobAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task StartTrialAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task NotifyExpiringUserAsync(string on_Behalf_Of, EntitlementExpirationNotificationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ExpireUserAsync(string on_Behalf_Of, EntitlementExpirationNotificationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<UserFeedQueryResult> GetFeedForUserAsync(string obsaDexId, string on_Behalf_Of, string? cursor = null, int? limit = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<BaseFolder> CreateFolderAsync(string on_Behalf_Of, CreateFolderRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<BaseFolder> CreateSubFolderAsync(string hash, string on_Behalf_Of, CreateFolderRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RenameFolderAsync(string hash, string on_Behalf_Of, RenameFolderRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Folder> GetFolderAsync(string hash, string on_Behalf_Of, string? userId = null, string? teamId = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PutAsync(string hash, string on_Behalf_Of, MoveToFolderRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ChangeOwnerAsync(string hash, string on_Behalf_Of, ChangeFolderOwnerRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FolderTreeNode> GetFolderTreeAsync(string on_Behalf_Of, string? userId = null, string? teamId = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FolderTreeNode> GetFolderBranchAsync(string on_Behalf_Of, string? folderHash = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<MediaDetails>> GetListedMediaAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Folder>> GetSubFoldersAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GenerativeScreencastInfoResponse> GetInfoAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GenerativeScreencastResponse> GenerateAsync(string on_Behalf_Of, GenerateRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SetPrivacyAsync(string groupId, string on_Behalf_Of, GroupPrivacyRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SetDefaultRoleAsync(string groupId, string on_Behalf_Of, GroupDefaultRoleRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GroupResponse> CreateGroupAsync(string on_Behalf_Of, GroupModel? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GroupResponse> CreateMigratedGroupAsync(string on_Behalf_Of, MigratedGroupModel? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ChangeGroupRoleAsync(string groupId, string memberId, string on_Behalf_Of, GroupRoleChangeRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task BatchChangeGroupRoleAsync(string groupId, string on_Behalf_Of, BatchGroupRoleChangeRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<GroupMemberResponse>> GetGroupMembersByIdAsync(string groupId, string? on_Behalf_Of = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AddMemberToGroupAsync(string groupId, string on_Behalf_Of, GroupMemberRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RemoveMemberFromGroupAsync(string groupId, string userId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AddMediaToGroupAsync(string groupId, string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RemoveMediaFromGroupAsync(string groupId, string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AddBatchMediaToGroupAsync(string groupId, string on_Behalf_Of, BatchMediaRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<MediaDetails>> GetMediaForGroupAsync(string groupId, string? from = null, int? take = null, string? orderBy = null, bool? descending = null, string? on_Behalf_Of = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<MediaDetails>> GetGroupNavigationDataAsync(string groupId, string mediaHash, string? orderBy = null, bool? descending = null, string? on_Behalf_Of = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GroupResponse> GetGroupByIdAsync(string groupId, string? on_Behalf_Of = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteGroupAsync(string groupId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateGroupAsync(string groupId, string on_Behalf_Of, GroupModel? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GroupSummaryResponse> GetGroupSummaryByIdAsync(string groupId, bool? includeMemberCount = null, string? on_Behalf_Of = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<UserGroupResponse>> GetGroupsCurrentUserAsync(string id, string on_Behalf_Of, bool? includeMediaData = null, string? from = null, int? take = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GroupCurrentUserResponse> GetGroupCurrentUserAsync(string groupId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task LeaveAsync(string groupId, string on_Behalf_Of, string x_XSRF_TOKEN, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<UserGroupResponse> JoinAsync(string groupId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CollectionSubscriptionResponse> IsSubscribedToCollectionAsync(string collectionId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SubscribeToCollectionAsync(string collectionId, string subscribed, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<InstanceInformation> GetInstanceInformationAsync(CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task GetLogoAsync(CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<RestCollectionResponse_1OfInvitationResponse> GetInvitationsAsync(string on_Behalf_Of, bool? includeMetadata = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateInvitationStatusAsync(string invitationId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, System.Collections.Generic.IEnumerable<Operation>? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task CreateProjectCommandsAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CreateCommandsRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CommandsResponse> GetProjectCommandsAsync(string projectId, string on_Behalf_Of, long? since = null, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CommandCountResponse> GetProjectCommandCountAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<ProjectListResponse> GetMyProjectsAsync(string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<ProjectListResponse> GetSharedProjectsAsync(string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ProjectResponse> CreateProjectAsync(string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CreateProjectRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ProjectListResponse> GetMyProjects2Async(string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ProjectListResponse> GetSharedProjects2Async(string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task GenerateTextToSpeechAsync(string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, TtsClientRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task GetGenerativeScreencastAsync(string fileId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ProjectResponse> GetProjectAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SaveProjectAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, ProjectSaveRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteProjectAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FullSourceImportResponses> GetProjectSourceImportsAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteSourceImportAsync(System.Guid id, string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task GetProjectThumbnailAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task CreateProjectThumbnailAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, FileParameter? file = null, FileParameter? request = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<EntityMembershipResponse> GetProjectMembersAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task InviteProjectMemberAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, InvitationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<RestCollectionResponse_1OfInvitationResponse> GetProjectInvitationsAsync(string projectId, string on_Behalf_Of, bool? includeMetadata = null, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateProjectNameAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, ProjectUpdateNameRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateProjectDimensionsAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, ProjectUpdateDimensionsRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateProjectDurationAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, ProjectUpdateDurationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ProjectSceneMoveResponse> MoveProjectSceneAsync(string projectId, string on_Behalf_Of, string? sceneId = null, string? sIGNALR_CONNECTION_ID = null, ProjectUpdateSceneListRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ProjectSceneCreateResponse> InsertSceneAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, ScenePositionRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ScenesResponse> GetProjectScenesAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateProjectMemberAsync(string projectId, string memberId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, UpdateAuthorizedMemberRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RemoveProjectMemberAsync(string projectId, string memberId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task LeaveProjectAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteProjectInvitationAsync(string projectId, string invitationId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<RecordingResponse> CreateRecordingAsync(string sceneId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CreateRecordingRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<RecordingResponse> ConvertSourceImportToRecordingAsync(string sceneId, System.Guid id, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CreateRecordingFromImportRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<RecordingResponse> GetRecordingAsync(string recordingId, string sceneId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AttachRecordingAsync(string sceneId, string recordingId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteRecordingAsync(string sceneId, string recordingId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileResponse> GetRecordingLinkAsync(string recordingId, string sceneId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PutRecordingContentsAsync(string sceneId, string recordingId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PutRecordingContentChunkAsync(string sceneId, string recordingId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, FileParameter? file = null, FileParameter? files = null, long? chunkNumber = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task CompleteRecordingContentAsync(string sceneId, string recordingId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, RecordingStatusRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateRecordingTypeAsync(string sceneId, string recordingId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, RecordingTypeRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SceneResponse> GetProjectSceneAsync(string sceneId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SaveSceneAsync(string sceneId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, SceneSaveRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task CreateSceneThumbnailAsync(string sceneId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteSceneThumbnailAsync(string sceneId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<LockResponse> LockSceneAsync(string sceneId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<LockResponse> GetLockAsync(string sceneId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UnlockSceneAsync(string sceneId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<EntityMembershipResponse> GetSceneMembersAsync(string sceneId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AddSceneMemberAsync(string sceneId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, AddAuthorizedMemberRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<RestCollectionResponse_1OfInvitationResponse> GetSceneInvitationsAsync(string sceneId, string on_Behalf_Of, bool? includeMetadata = null, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateSceneMemberAsync(string sceneId, string memberId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, UpdateAuthorizedMemberRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RemoveSceneMemberAsync(string sceneId, string memberId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ProjectSceneMoveResponse> DeleteProjectSceneAsync(string projectId, string sceneId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task LeaveSceneAsync(string sceneId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteSceneInvitationAsync(string sceneId, string invitationId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SourceResponse> CreateSourceAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CreateSourceRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SourcesResponse> GetSourcesAsync(string projectId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SourceResponse> CreateSourceFromRecordingAsync(string projectId, string recordingId, string on_Behalf_Of, System.Guid? lumaId = null, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SourceResponse> ConvertSourceImportToSourceAsync(string projectId, System.Guid sourceImportId, string on_Behalf_Of, System.Guid? lumaId = null, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SourceResponse> GetSourceAsync(string projectId, System.Guid sourceId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteSourceAsync(string projectId, System.Guid sourceId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task GetSourceContentAsync(string projectId, System.Guid sourceId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SourceResponse> UploadSourceAsync(string projectId, System.Guid sourceId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UploadSourceChunkAsync(string projectId, System.Guid sourceId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, FileParameter? file = null, long? chunkNumber = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task CompleteSourceAsync(string projectId, System.Guid sourceId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, SourceStatusRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateLufsJsonAsync(string projectId, System.Guid sourceId, string on_Behalf_Of, string? sIGNALR_CONNECTION_ID = null, LufsJsonRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<BaseMediaResponse> GetMediaAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task DeleteMediaAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task CompleteMediaV3Async(string hash, string on_Behalf_Of, CompleteMediaRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<MediaDetailsResponse> GetMediaDetailsAsync(string hash, string on_Behalf_Of, string? versionId = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<MediaDetailsResponse> GetOriginalMediaDetailsAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<FileResponse> DownloadMediaAsync(string hash, string on_Behalf_Of, string? versionId = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<bool> MediaIsReadyAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<AccessPhraseResponse> GetMediaAccessPhraseAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<AccessPhraseResponse> UpdateMediaAccessPhraseAsync(string hash, string on_Behalf_Of, UpdateMediaAccessPhraseRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task DeleteMediaAccessPhraseAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<FileResponse> GetMediaBatchResultsCsvAsync(string on_Behalf_Of, GetCsvModel? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task IncrementMediaViewAsync(string hash, string? on_Behalf_Of = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task UpdateMediaTitleAsync(string hash, string on_Behalf_Of, UpdateMediaTitleRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task UpdateMediaDescriptionAsync(string hash, string on_Behalf_Of, UpdateMediaDescriptionRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task UpdateMediaDownloadEnabledAsync(string hash, string on_Behalf_Of, UpdateMediaDownloadEnabledRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task UpdateMediaExcludeFromQuotaAsync(string hash, string on_Behalf_Of, UpdateExcludeFromQuotaRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task UpdateAllowViewerToFastForwardMediaAsync(string hash, string on_Behalf_Of, UpdateAllowViewerToFastForwardVideoEnabledRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task UpdateAllowViewerToViewMediaVersionsAsync(string hash, string on_Behalf_Of, UpdateAllowViewerToViewMediaVersionsRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task UpdateMediaPrivacyAsync(string hash, string on_Behalf_Of, UpdateMediaPrivacyRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task SetMediaThumbnailAsync(string hash, string on_Behalf_Of, UpdateMediaThumbnailRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task ChangeMediaOwnerAsync(string hash, string on_Behalf_Of, ChangeMediaOwnerRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task CreateMediaBitrateLadderAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task GetSoftDeletedMediaAsync(string on_Behalf_Of, string? from = null, int? take = null, string? orderBy = null, bool? descending = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task SoftDeleteMediaAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task BulkSoftDeleteMediaAsync(string on_Behalf_Of, System.Collections.Generic.IEnumerable<string>? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task BulkDeleteMediaAsync(string on_Behalf_Of, System.Collections.Generic.IEnumerable<string>? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task RestoreDeletedMediaAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task BulkRestoreDeletedMediaAsync(string on_Behalf_Of, System.Collections.Generic.IEnumerable<string>? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<BaseMediaResponse> GetMedia2Async(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteMedia2Async(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task CompleteMediaAsync(string hash, string on_Behalf_Of, TscProductInfo tscProductInfo, CompleteMediaRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<MediaDetailsResponse> GetMediaDetails2Async(string hash, string on_Behalf_Of, string? versionId = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<MediaDetailsResponse> GetOriginalMediaDetails2Async(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileResponse> DownloadMedia2Async(string hash, string on_Behalf_Of, string? versionId = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<bool> MediaIsReady2Async(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AccessPhraseResponse> GetMediaAccessPhrase2Async(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AccessPhraseResponse> UpdateMediaAccessPhrase2Async(string hash, string on_Behalf_Of, UpdateMediaAccessPhraseRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteMediaAccessPhrase2Async(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileResponse> GetMediaBatchResultsCsv2Async(string on_Behalf_Of, GetCsvModel? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task IncrementMediaView2Async(string hash, string? on_Behalf_Of = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateMediaTitle2Async(string hash, string on_Behalf_Of, UpdateMediaTitleRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateMediaDescription2Async(string hash, string on_Behalf_Of, UpdateMediaDescriptionRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateMediaChaptersAsync(string hash, string on_Behalf_Of, UpdateMediaChaptersRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateMediaDownloadEnabled2Async(string hash, string on_Behalf_Of, UpdateMediaDownloadEnabledRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateMediaExcludeFromQuota2Async(string hash, string on_Behalf_Of, UpdateExcludeFromQuotaRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateAllowViewerToFastForwardMedia2Async(string hash, string on_Behalf_Of, UpdateAllowViewerToFastForwardVideoEnabledRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateAllowViewerToViewMediaVersions2Async(string hash, string on_Behalf_Of, UpdateAllowViewerToViewMediaVersionsRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateMediaPrivacy2Async(string hash, string on_Behalf_Of, UpdateMediaPrivacyRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SetMediaThumbnail2Async(string hash, string on_Behalf_Of, UpdateMediaThumbnailRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ChangeMediaOwner2Async(string hash, string on_Behalf_Of, ChangeMediaOwnerRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task CreateMediaBitrateLadder2Async(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task GetSoftDeletedMedia2Async(string on_Behalf_Of, string? from = null, int? take = null, string? orderBy = null, bool? descending = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SoftDeleteMedia2Async(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task BulkSoftDeleteMedia2Async(string on_Behalf_Of, System.Collections.Generic.IEnumerable<string>? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task BulkDeleteMedia2Async(string on_Behalf_Of, System.Collections.Generic.IEnumerable<string>? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RestoreDeletedMedia2Async(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task BulkRestoreDeletedMedia2Async(string on_Behalf_Of, System.Collections.Generic.IEnumerable<string>? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task UploadAudioDescriptionAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task DownloadAudioDescriptionAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task RemoveAudioDescriptionAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UploadAudioDescription2Async(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DownloadAudioDescription2Async(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RemoveAudioDescription2Async(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<MediaEdits> GetMediaEditsAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SaveMediaEditsAsync(string hash, string on_Behalf_Of, MediaEdits? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PublishMediaEditsAsync(string hash, string on_Behalf_Of, MediaEdits? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<MediaIntelligenceResponse> SuggestMediaDescriptionAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<MediaIntelligenceResponse> SuggestMediaTitleAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<MediaIntelligenceResponse> SuggestMediaChaptersAsync(string hash, string on_Behalf_Of, int? min = null, int? max = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<BaseMediaResponse> CreateFromJsonV3Async(string on_Behalf_Of, CreateMediaRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<BaseMediaResponse> CreateFromJsonAsync(string on_Behalf_Of, TscProductInfo tscProductInfo, CreateMediaRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ReplaceMediaAsync(string hash, string storageFileId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<BaseMediaVersion>> GetMediaVersionsAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<BaseMediaVersion> GetMediaVersionAsync(string hash, string versionId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteMediaVersionAsync(string hash, string versionId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RenameMediaVersionAsync(string hash, string versionId, string on_Behalf_Of, RenameVersionRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SetActiveMediaVersionAsync(string hash, string on_Behalf_Of, SetActiveVersionRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task GetActiveMediaVersionAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<OEmbedResponse> GetOEmbedJsonAsync(string on_Behalf_Of, string? url = null, int? maxWidth = null, int? maxHeight = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<OEmbedResponse> GetOEmbedXmlAsync(string on_Behalf_Of, string? url = null, int? maxWidth = null, int? maxHeight = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<OEmbedResponse> GetOEmbedAsync(string on_Behalf_Of, string? url = null, int? maxWidth = null, int? maxHeight = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<SearchResultViewModel>> GetAllAsync(string on_Behalf_Of, string? q = null, bool? minimal = null, int? startat = null, int? take = null, string? recordType = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<SearchResultViewModel>> GetVideosAsync(string on_Behalf_Of, string? q = null, bool? minimal = null, int? startat = null, int? take = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SiteStatus> GetAsync(CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task InviteTeamMemberAsync(string teamId, string on_Behalf_Of, InvitationRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<TeamResponse>> GetTeamsAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<TeamResponse> CreateTeamAsync(string on_Behalf_Of, CreateTeamRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<TeamResponse> GetTeamNameAsync(string teamId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<TeamResponse> GetTeamAsync(string teamId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RenameTeamAsync(string teamId, string on_Behalf_Of, RenameTeamRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteTeamAsync(string teamId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task MoveMediaAsync(string teamId, string on_Behalf_Of, MoveTeamMediaRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<MediaDetails>> GetMediaAllAsync(string teamId, string on_Behalf_Of, string? folderHash = null, string? from = null, int? take = null, string? orderBy = null, bool? descending = null, bool? includeExcludedMedia = null, System.Collections.Generic.IEnumerable<MediaContentType>? mediaContentFilter = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<TeamResponse> RemoveUserFromTeamAsync(string teamId, string on_Behalf_Of, RemoveUserFromTeamRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<TeamResponse> GetTeamMembersAsync(string teamId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<RestCollectionResponse_1OfInvitationResponse> GetAllInvitationsByTeamIdAsync(string teamId, string on_Behalf_Of, bool? includeMetadata = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<int> GetUserTeamQuotasAsync(string teamId, string on_Behalf_Of, string? obsaDexId = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AcceptTosAsync(string on_Behalf_Of, AcceptTosRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RequestThirdPartyTranscriptionAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ApproveThirdPartyTranscriptionAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task Deny3rdPartyTranscriptionAsync(string hash, string on_Behalf_Of, DenyMessageModel? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task Cancel3rdPartyTranscriptionRequestAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task GenerateAutomatedTranscriptionAsync(string hash, string on_Behalf_Of, GenerateAutomatedTranscriptionRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task CancelAutomatedTranscriptionAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<TranscriptionStatusResponse> GetTranscriptionStatusAsync(string hash, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<BaseMediaResponse> UploadFileAsync(string on_Behalf_Of, string x_Requested_By, TscProductInfo? tscProductInfo = null, string? sIGNALR_CONNECTION_ID = null, string? _chunkSize = null, string? _currentChunkSize = null, string? _chunkNumber = null, string? _totalSize = null, string? projectId = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<BaseMediaResponse> UploadFileToFolderAsync(string parentFolderHash, string on_Behalf_Of, string x_Requested_By, string? _chunkSize = null, string? _currentChunkSize = null, string? _chunkNumber = null, string? _totalSize = null, string? projectId = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<BaseMediaResponse> UploadFileToTeamAsync(string teamId, string on_Behalf_Of, string x_Requested_By, string? _chunkSize = null, string? _currentChunkSize = null, string? _chunkNumber = null, string? _totalSize = null, string? projectId = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<string> UploadLogoAsync(string on_Behalf_Of, string x_Requested_By, string? _chunkSize = null, string? _currentChunkSize = null, string? _chunkNumber = null, string? _totalSize = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SceneAndSourceResponse> UploadFileToNewProjectAsync(string on_Behalf_Of, string x_Requested_By, string? sIGNALR_CONNECTION_ID = null, string? _chunkSize = null, string? _currentChunkSize = null, string? _chunkNumber = null, string? _totalSize = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SceneAndSourceResponse> UploadFileToNewProject2Async(string on_Behalf_Of, string x_Requested_By, string? sIGNALR_CONNECTION_ID = null, string? _chunkSize = null, string? _currentChunkSize = null, string? _chunkNumber = null, string? _totalSize = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SceneAndSourceResponse> UploadFileToExistingProjectAsync(string projectId, string on_Behalf_Of, string x_Requested_By, string? sIGNALR_CONNECTION_ID = null, string? _chunkSize = null, string? _currentChunkSize = null, string? _chunkNumber = null, string? _totalSize = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SceneAndSourceResponse> UploadFileToExistingProjectSceneAsync(string sceneId, string on_Behalf_Of, string x_Requested_By, string? sIGNALR_CONNECTION_ID = null, string? _chunkSize = null, string? _currentChunkSize = null, string? _chunkNumber = null, string? _totalSize = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SourceImportResponse> UploadSourceImportFileAsync(string on_Behalf_Of, string x_Requested_By, string? sIGNALR_CONNECTION_ID = null, string? _chunkSize = null, string? _currentChunkSize = null, string? _chunkNumber = null, string? _totalSize = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SourceImportResponse> UploadSourceImportFileForProjectAsync(string projectId, string on_Behalf_Of, string x_Requested_By, string? sIGNALR_CONNECTION_ID = null, string? _chunkSize = null, string? _currentChunkSize = null, string? _chunkNumber = null, string? _totalSize = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SourceImportResponse> UploadSourceImportFileForSceneAsync(string sceneId, string on_Behalf_Of, string x_Requested_By, string? sIGNALR_CONNECTION_ID = null, string? _chunkSize = null, string? _currentChunkSize = null, string? _chunkNumber = null, string? _totalSize = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ReplaceMedia2Async(string hash, string on_Behalf_Of, string x_Requested_By, string? _chunkSize = null, string? _currentChunkSize = null, string? _chunkNumber = null, string? _totalSize = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UploadMediaVersionAsync(string hash, string on_Behalf_Of, string x_Requested_By, string? _versionName = null, string? _chunkSize = null, string? _currentChunkSize = null, string? _chunkNumber = null, string? _totalSize = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ExportFromProjectAsync(string projectId, string on_Behalf_Of, string x_Requested_By, string? _chunkSize = null, string? _currentChunkSize = null, string? _chunkNumber = null, string? _totalSize = null, FileParameter? file = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ResumableUploadResponse> ExportFromProjectResumeStatusAsync(string projectId, string fileName, string fileSize, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ResumableUploadResponse> ResumeStatusAsync(string fileName, string fileSize, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<NewUserResponse> CreateSelfIdentifiedUserAsync(NewUserRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task PostAsync(string on_Behalf_Of, ProvisionUserRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<MediaDetails>> GetMediaForUserAsync(string obsaDexId, string on_Behalf_Of, string? folderHash = null, string? from = null, int? take = null, string? orderBy = null, bool? descending = null, bool? includeExcludedMedia = null, System.Collections.Generic.IEnumerable<MediaContentType>? mediaContentFilter = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<MediaDetails>> GetVideosForUserAsync(string obsaDexId, string on_Behalf_Of, string? folderHash = null, string? from = null, int? take = null, string? orderBy = null, bool? descending = null, bool? includeExcludedMedia = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<MediaDetails>> GetMediaForUserByTypesAsync(string obsaDexId, string on_Behalf_Of, string? from = null, int? take = null, string? orderBy = null, bool? descending = null, bool? includeExcludedMedia = null, System.Collections.Generic.IEnumerable<MediaContentType>? mediaContentFilter = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<MediaDetails>> GetMediaForUserAsync2Async(string obsaDexId, string on_Behalf_Of, string? from = null, int? take = null, string? orderBy = null, bool? descending = null, bool? includeExcludedMedia = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<string>> GetMediaAll2Async(string obsaDexId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<string>> DeleteMediaAllAsync(string obsaDexId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<int> GetMediaCountAsync(string obsaDexId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DismissCustomerMessageAsync(string obsaDexId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<UserProfileApiModel> GetProfileAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<PublicUserProfileApiModel> GetTargetProfileAsync(string obsaDexId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileResponse> GetProfileAvatarAsync(string obsaDexId, string? on_Behalf_Of = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<UserQuotas> GetQuotasAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<PagedNotificationsInfo> GetInAppNotificationsAsync(string on_Behalf_Of, string? cursor = null, int? limit = null, bool? unreadOnly = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<int> GetInAppNotificationsCountAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task MarkAllInAppNotificationsReadAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task MarkInAppNotificationReadAsync(string notificationId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SetNotificationPreferenceAsync(string eventType, string enabled, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<UserNotificationPreferenceResponse>> GetNotificationPreferencesAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpsertCustomLogoAsync(string storageFileId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RemoveCustomLogoAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FeatureSwitchResponse> GetPublicFeatureSwitchAsync(string featureSwitchName, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ConfigureUserSettingAsync(State state, Name setting, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CustomLook> CreateCustomLookAsync(string on_Behalf_Of, CreateCustomLookRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<CustomLook>> GetAllCustomLooksForUserAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteCustomLookAsync(string customLookId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FullSourceImportResponses> GetUserImportsAsync(string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FullSourceImportResponse> GetUserImportAsync(System.Guid importId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteUserImportAsync(System.Guid mediaId, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AddRoleAsync(string obsaDexId, string role, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RemoveRoleAsync(string obsaDexId, string role, string on_Behalf_Of, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AssignUserRolesResponse> AssignUserRolesAsync(string on_Behalf_Of, AssignUserRolesRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
    	/// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<MediaDetails> CreateVideoAsync(string on_Behalf_Of, CreateVideoRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task LogsAsync(string on_Behalf_Of, WebAnalyticsLogRequest? body = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
