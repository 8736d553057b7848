/// <summary>
/// Four float stats per squad member: Speed, Power, Strenght, Reaction.
/// </summary>
public struct ccSquadMemberStats
{
    public float Speed;
    public float Power;
    public float Strenght;
    public float Reaction;
}
