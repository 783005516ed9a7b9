/*
 * Exposes one settable integer holding a user meteor boss's remaining life.
 */
namespace Obtero.Models.Data
{
    public interface UserMeteorBossDataEntity
    {
        int remainLife { get; set; }
    }
}
