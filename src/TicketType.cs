/*
 * Three ticket kinds: Attachment, Hoovering and Moving, one per value.
 */
using UnityEngine;

public enum TicketType
{
    Attachment,
    Hoovering,
    Moving
}
