/*
 * Plain data record for a text bloc, holding its id, edges, page, article index and spread id,
 * with no logic of its own.
 */
namespace ObleRel.Client.Structure
{
    public class BlocText
    {
        public int Id {  get; set; }
        
        public double Top { get; set; }
        public double Left { get; set; }
        public double Bottom { get; set; }
        public double Right { get; set; }
        
        public int Page { get; set; }

        public int ArticleIndex { get; set; }
        
        public int SpreadId { get; set; }
    }
}
