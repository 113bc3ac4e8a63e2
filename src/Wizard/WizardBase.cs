/*
 * Drives a wizard through a host form. Pages are keyed by Page objects in the dictionary's
 * enumeration order, and the form's Load, Next, Back and Cancel events move between them. Next
 * asks the current page for a destination, falls back to the following key, and pushes the current
 * page onto a history stack that Back pops. Pages raise Ready to enable Next, and Done to mark
 * themselves last or to advance. Subclasses fill wizardPages in CreateWizardPages, which runs from
 * the constructor before the page events are wired.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Mars.Common.Tools;

namespace Mars.Common.Wizard
{
    public abstract class WizardBase
    {
        private readonly IMasterForm masterForm;
        protected readonly Dictionary<Page, IWizardPage> wizardPages = new Dictionary<Page, IWizardPage>();
        /// <summary>
        /// Holds the pages left by Next, most recent on top.
        /// </summary>
        private readonly Stack<Page> history = new Stack<Page>();
        private Page currentPage;
        /// <summary>
        /// Set by Done for the current page and cleared on every page load.
        /// </summary>
        private bool isLastPage;

        protected WizardBase(IMasterForm masterForm)
        {
            this.masterForm = masterForm;
            SubscribeToMasterFormEvents();
            CreateWizardPages();
            // Wiring happens after CreateWizardPages, so pages added to the dictionary later get
            // no Done or Ready handlers.
            SubscribeToPagesEvents();
        }

        public void Execute()
        {
            masterForm.ShowDialog();
        }

        protected abstract void CreateWizardPages();

        protected virtual void SubscribeToMasterFormEvents()
        {
            masterForm.Load += MasterFormLoad;
            masterForm.Next += MasterFormNext;
            masterForm.Back += MasterFormBack;
            masterForm.Cancel += MasterFormCancel;
        }

        private void MasterFormLoad(object sender, EventArgs e)
        {
            // The wizard starts at the first key; an empty dictionary makes First throw.
            Page firstPage = wizardPages.Keys.First();
            LoadPage(firstPage);
        }

        private void MasterFormNext(object sender, EventArgs e)
        {
            ToNextPage();
        }

        private void MasterFormBack(object sender, EventArgs e)
        {
            ToPrevPage();
        }

        private void MasterFormCancel(object sender, EventArgs e)
        {
            masterForm.Close();
        }

        private void SubscribeToPagesEvents()
        {
            wizardPages.Values.ForEach(page =>
            {
                page.Done += PageDone;
            });
            wizardPages.Values.ForEach(page =>
            {
                page.Ready += PageReady;
            });
        }

        private void PageReady(object sender, EventArgs<bool> e)
        {
            // LoadPage disables Next, so each page must raise Ready with true before the user can
            // advance.
            masterForm.EnableNextButton(e.Data);
        }

        private void PageDone(object sender, PageEventArgs e)
        {
            // The Next button becomes "Done", and then finishes the wizard, when the current page is
            // the static last page or the page says it is last.
            isLastPage = currentPage == Page.Last || e.IsLastPage;
            if (isLastPage)
                masterForm.SetNextButtonText(Properties.Resources.Done);

            if (e.DoNext)
                ToNextPage();
        }

        private void LoadPage(Page page)
        {
            currentPage = page;
            // Clearing here keeps a last-page flag from Done from carrying over to another page.
            isLastPage = false;
            masterForm.EnableBackButton(page.IsBackEnabled);
            masterForm.EnableNextButton(false);

            IWizardPage wizardPage = wizardPages[page];
            // OnBeforeShow runs before the page is placed in the form, and OnShown runs after.
            wizardPage.OnBeforeShow();
            masterForm.ShowPage(wizardPage);
            wizardPage.OnShown();
        }

        private void ToNextPage()
        {
            // On the last page, Next finishes the wizard instead of moving, and nothing is pushed
            // to history.
            if (currentPage == Page.Last || isLastPage)
            {
                Finish();
                return;
            }

            // The page is pushed before leaving, so Back returns here even when the page chooses a
            // non-default destination.
            history.Push(currentPage);

            IWizardPage page = wizardPages[currentPage];
            Page destPage = page.OnBeforeLeave();
            // For example, with keys A, B, C: leaving A with Unknown goes to B, while a page may
            // instead return any key, such as C.
            Page nextPage = destPage == Page.Unknown ? GetNextPage(currentPage) : destPage;
            LoadPage(nextPage);
        }

        protected virtual void Finish()
        {
            // Virtual; the base only closes the form.
            masterForm.Close();
        }

        private Page GetNextPage(Page page)
        {
            // Returns the key right after page, or null when page is the last key or absent.
            return wizardPages.Keys
                .SkipWhile(x => x != page)
                .Skip(1)
                .Take(1)
                .SingleOrDefault();
        }

        private void ToPrevPage()
        {
            // Pop throws when the history is empty, which happens if Back is pressed before any
            // Next.
            Page prevPage = history.Pop();
            LoadPage(prevPage);
        }
    }
}
