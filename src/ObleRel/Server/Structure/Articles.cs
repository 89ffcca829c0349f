/*
 * Groups containers into articles by their ArticleIndex, keeping one list that callers read and
 * change through ArticleList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObleRel.Client.Structure;

namespace ObleRel.Server.Structure
{
    /// <summary>
    /// Description résumée de Articles
    /// </summary>
    public class Articles
    {
        private List<Article> _articles = new List<Article>();
        #region destructor

        ~Articles()
        {
            if (_articles != null)
            {
                _articles.Clear();
                _articles = null;
            }
        }
        #endregion destructor

        #region public methods
        public void AddContainer(Container container)
        {
            // Adds the container to the first article whose ArticleIndex equals the container's;
            // when none matches, a new article is appended and given the container.
            Article article = _articles.FindAll(delegate(Article a) { return a.ArticleIndex == container.ArticleIndex; }).FirstOrDefault();

            if (article == null)
            {
                article = new Article();
                this._articles.Add(article);
            }

            article.Add(container);
        }

        public bool Contains(Container container)
        {
            return ArticleList.Any(a => a.Contains(container));
        }
        #endregion public methods

        #region public properties
        /// <summary>
        /// Returns the live list, not a copy, so changes made by callers affect this grouping.
        /// </summary>
        public List<Article> ArticleList
        {
            get
            {
                return this._articles;
            }
        }
        #endregion public properties

        public Article GetArticle(int articleIndex)
        {
            // Returns null when no article has that index.
            return _articles.FindAll(delegate(Article a) { return a.ArticleIndex == articleIndex; }).FirstOrDefault();
        }
    }
}
