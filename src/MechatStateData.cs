/// <summary>
/// Tracks one arm's weapons: Init takes the Weapon components under a holder object, equips the
/// first one and keeps the rest in a queue. HandleState runs each frame with the input flags and
/// moves through a timed swap cycle, Normal to ChangingWeapon to ChangingWeaponBack to
/// ChangingWeaponBack2 and back to Normal, writing arm poses through the ref Vector4. In
/// ChangingWeapon each press rotates the queue, and the queue front becomes the candidate weapon.
/// After two seconds the current weapon goes to the back of the queue and the candidate is
/// equipped.
/// </summary>
public class MechatStateData {
    public MechatStateMode mode;
    public float time;
    public Weapon active_weapon;
    public UnityEngine.GameObject WeaponHolder;
    /// <summary>
    /// Sign multiplied into the pose angles so that one pose table serves both arms; for example,
    /// with lrmode -1 the ChangingWeapon pose's second angle is -20 instead of 20.
    /// </summary>
    public int left_right_mode;

    public System.Collections.Generic.List<Weapon> weapons = new System.Collections.Generic.List<Weapon>();

    public MechatStateData() {
    }

    /// <summary>
    /// Every child is hidden and set Off before the first is moved out of the queue into
    /// active_weapon and shown, so only one weapon is visible after Init.
    /// </summary>
    public void Init(UnityEngine.GameObject holder, int lrmode) {
        WeaponHolder = holder;
        left_right_mode = lrmode;
        int children = WeaponHolder.transform.childCount;
        Weapon[] childrens = new Weapon[children];

        for (int i = 0; i < children; i++) {
            childrens[i] = WeaponHolder.transform.GetChild(i).GetComponent<Weapon>();
        }
        for (int i = 0; i < childrens.Length; i++) {
            weapons.Add(childrens[i]);
            weapons[i].activemode = WeaponActiveMode.Off;
            weapons[i].HideWeapon();
        }
        if (weapons.Count != 0) {
            active_weapon = weapons[0];
            weapons.RemoveAt(0);
            active_weapon.ShowWeapon(WeaponHolder);
            active_weapon.Activate();
        }
    }

    public Weapon GetShouldDisplayWeaponOnHUD() {
        // While a swap is running, the HUD shows the queue front, which is the weapon that will be
        // equipped when the two-second choice window ends.
        if (mode == MechatStateMode.Normal || mode == MechatStateMode.ChangingWeaponBack || mode == MechatStateMode.ChangingWeaponBack2) {
            return active_weapon;
        }
        return weapons[0];
    }
    public void HandleState(bool changeweapon, bool fire, ref UnityEngine.Vector4 arm) {
        if (active_weapon != null) {
            // Fire is allowed only in Normal mode, so no shot goes out mid-swap; this runs every
            // frame before any state check.
            active_weapon.RequestFire(active_weapon.mode, fire && mode == MechatStateMode.Normal);
        }
        time += UnityEngine.Time.deltaTime;
        // A swap needs at least two weapons waiting in the queue besides the active one; with
        // fewer, the mode never changes.
        if (weapons.Count > 1) {
            if (changeweapon && mode == MechatStateMode.Normal) {
                mode = MechatStateMode.ChangingWeapon;
                time = 0f;
                UnityEngine.Vector4 changingWeaponArmRotation = new UnityEngine.Vector4(-180, 20 * left_right_mode, -90, 0);
                arm = changingWeaponArmRotation;
                if (active_weapon != null) {
                    active_weapon.RequestFire(active_weapon.mode, false);
                    active_weapon.Deactivate();
                }
                return;
            }
            // Each further press inside the window rotates the queue by one. Time is not reset
            // here, so the two seconds count from entering ChangingWeapon.
            if (time <= 2f && changeweapon && mode == MechatStateMode.ChangingWeapon) {
                Weapon tmp = weapons[0];
                weapons.RemoveAt(0);
                weapons.Add(tmp);
                return;
            }
            // After two seconds the arm moves to its carry pose and the old weapon joins the back
            // of the queue, which keeps the cycle order. The new weapon stays hidden until
            // ChangingWeaponBack ends.
            if (time > 2f && mode == MechatStateMode.ChangingWeapon) {
                mode = MechatStateMode.ChangingWeaponBack;
                time = 0f;
                UnityEngine.Vector4 changingweaponback = new UnityEngine.Vector4(-90, 90 * left_right_mode, 0, 0);
                arm = changingweaponback;
                if (active_weapon != null) {
                    active_weapon.activemode = WeaponActiveMode.Off;
                    active_weapon.HideWeapon();
                }
                weapons.Add(active_weapon);
                active_weapon = weapons[0];
                weapons.RemoveAt(0);
                return;
            }
            // One second later the new weapon is shown and activated with fire held off. One more
            // second in ChangingWeaponBack2 returns to Normal, so a full swap takes about four
            // seconds.
            if (time > 1f && mode == MechatStateMode.ChangingWeaponBack) {
                mode = MechatStateMode.ChangingWeaponBack2;
                active_weapon.ShowWeapon(WeaponHolder);
                active_weapon.Activate();
                active_weapon.RequestFire(active_weapon.mode, false);
                time = 0f;
                return;
            }
            if (time > 1f && mode == MechatStateMode.ChangingWeaponBack2) {
                mode = MechatStateMode.Normal;
                time = 0f;
            }
        }
    }
}
