/*
 * The kind of a social network link. None, the zero value, means no link.
 */
namespace ObleNor.Models
{
    public enum RedSocialType
    {
        None = 0,
        Twiter,
        Facebook,
        Instagram
    }
}
