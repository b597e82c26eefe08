/*
 * The modes of one arm's weapon change cycle in MechatStateData.
 */
public enum MechatStateMode { Normal, ChangingWeapon, ChangingWeaponBack, ChangingWeaponBack2 }
