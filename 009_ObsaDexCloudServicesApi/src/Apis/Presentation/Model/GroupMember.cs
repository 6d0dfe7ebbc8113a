namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model;

/// <summary>
/// A member of a group, with the same fields a member is added with.
/// </summary>
public class GroupMember
{
    public string Email { get; set; }
    public string RoleOnAsset { get; set; }
}
