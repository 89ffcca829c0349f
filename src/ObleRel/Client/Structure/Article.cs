/*
 * Groups containers into one article and reads article-level values from them: ArticleIndex and
 * ClassName come from the first container in list order, while Left, Top, Right, Bottom, FirstPage
 * and LastPage take the smallest or largest of the containers' own Min and Max values, which gives
 * the box around all of them. Center, size and surface are derived from that box. An empty list
 * yields zero for every number and an empty class name.
 */
using System.Collections.Generic;
using System.Linq;

namespace ObleRel.Client.Structure
{
    public class Article : List<Container>
    {
        public int ArticleIndex 
        { 
            get 
            {
                if (Count.Equals(0))
                    return 0;

                return this.First().ArticleIndex;
            }
        }
        public string ClassName 
        { 
            get 
            {
                if (Count.Equals(0))
                    return string.Empty;

                return this.First().ClassName;
            }
        }

        public double Left
        {
            get
            {
                if (Count.Equals(0))
                    return 0;

                // Sorting and taking First gives the smallest MinLeft, and the other edges work
                // the same way with First or Last. For example, containers with MinLeft 10 and 30
                // and MaxRight 50 and 80 give Left 10, Right 80, Width 70 and CenterX 45.
                return this.OrderBy(c => c.MinLeft).First().MinLeft;
            }
        }
        public double Right
        {
            get
            {
                if (Count.Equals(0))
                    return 0;

                return this.OrderBy(c => c.MaxRight).Last().MaxRight;
            }
        }
        public double Top
        {
            get
            {
                if (Count.Equals(0))
                    return 0;

                return this.OrderBy(c => c.MinTop).First().MinTop;
            }
        }
        public double Bottom
        {
            get
            {
                if (Count.Equals(0))
                    return 0;

                return this.OrderBy(c => c.MaxBottom).Last().MaxBottom;
            }
        }
        public int FirstPage 
        { 
            get
            {
                if (Count.Equals(0))
                    return 0;

                return this.OrderBy(c => c.MinPage).First().MinPage;
            }
        }
        public int LastPage
        {
            get
            {
                if (Count.Equals(0))
                    return 0;

                return this.OrderBy(c => c.MaxPage).Last().MaxPage;
            }
        }

        public double CenterX { get { return Left + (Width / 2.0); } }
        public double CenterY { get { return Top + (Height / 2.0); } }
        public double Width { get { return Right - Left; } }
        public double Height { get { return Bottom - Top; } }
        public double Surface { get { return Width * Height; } }
    }
}
