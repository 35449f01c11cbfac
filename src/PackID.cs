using UnityEngine;

/// <summary>
/// The shop's pack buttons: Rate (rate the app for free flies) and the five packs, named as
/// IapManager.IapPackDescription names them.
/// </summary>
public enum PackID { Rate, Micro, Mini, Big, Mega, Ultra }
