public enum OrientationType
{
}
