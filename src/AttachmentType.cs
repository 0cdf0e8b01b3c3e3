/// <summary>
/// Lists attachment kinds, from eye and mouth to crowns and golden ticket.
/// </summary>
public enum AttachmentType {
    Eye,
    Mouth,
    PrinceCrown,
    Crown,
    Normal,
	GoldenTicket
}
