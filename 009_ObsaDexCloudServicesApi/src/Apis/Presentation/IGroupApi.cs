/*
 * Declares the group operations on members and media, each taking the target group's id as its
 * last argument.
 */
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;

namespace ObsaDex.CloudServices.Api.Apis.Presentation;

public interface IGroupApi
{
    Task<List<GroupMember>> GetGroupMembersAsync(string groupId);

    Task AddMediaToGroupAsync(string hash, string groupId);

    Task RemoveMediaFromGroupAsync(string hash, string groupId);

    Task AddMemberToGroupAsync(string memberEmail, string role, string groupId);
}
