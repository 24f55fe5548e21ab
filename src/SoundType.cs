/// <summary>
/// Values index SoundManager.sounds, and each name is the clip's file name in Resources.
/// </summary>
public enum SoundType
{
    sfx_chewing_loop,
    sfx_click,
    sfx_fire,
    sfx_get,
    sfx_goal_2,
    sfx_gulp,
    sfx_point,
    sfx_spring,
    vox_omg,
    vox_oops,
    vox_swagg,
    vox_wow,
    vox_wtf,
    sfx_coin_jackpot,
    sfx_coin_loop,
    sfx_booster,
    sfx_coin_jackpot_2
}
