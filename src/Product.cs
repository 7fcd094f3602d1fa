namespace vsoftware_comman_api
{
    /// <summary>
    /// The product a form belongs to.
    /// </summary>
    public class Product
    {
    }
}
