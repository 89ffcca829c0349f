/*
 * Groups containers into Article objects matched by ArticleIndex. AddContainer reuses the first
 * article whose index equals the container's and otherwise appends a new one; GetArticle finds
 * articles by the same index match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObleRel.Client.Structure
{
    public class Articles
    {
        ~Articles()
        {
            if (this._articles != null)
            {
                this._articles.Clear();
                this._articles = null;
            }
        }

        public void AddContainer(Container container)
        {
            // FindAll followed by FirstOrDefault returns the first match in insertion order, or
            // null when nothing matches.
            var article = _articles.FindAll(a => a.ArticleIndex == container.ArticleIndex).FirstOrDefault();

            if (article == null)
            {
                article = new Article();
                _articles.Add(article);
            }

            article.Add(container);
        }

        public Boolean Contains(Container container)
        {
            // Returns true if any article reports holding the container; an empty list gives
            // false.
            return this.ArticleList.Any(a => a.Contains(container));
        }

        /// <summary>
        /// Returns the internal list itself, so callers that add to or remove from it change this
        /// object's contents.
        /// </summary>
        public List<Article> ArticleList { get { return _articles; }}

        public Article GetArticle(int articleIndex)
        {
            return _articles.FindAll(a => a.ArticleIndex == articleIndex).FirstOrDefault();
        }

        private List<Article> _articles = new List<Article>();
    }
}
