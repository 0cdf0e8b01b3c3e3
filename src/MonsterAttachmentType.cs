/*
 * Monster attachment kinds, such as crowns, five horn variants, wings and tickets.
 */
using UnityEngine;

public enum MonsterAttachmentType
{
    CrownKing,
    CrownPrince,
    Eye,
    Horn1,
    Horn2,
    Horn3,
    Horn4,
    Horn5,
    Mouth,
    MouthGround,
    Wing,
    GoldenTicket
}
