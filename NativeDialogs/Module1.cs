internal partial class Module1
{
    /// <summary>
    /// Reinterprets the block's address as the ClsProduct allocator, with no conversion or copy, so
    /// the allocator is read from the start of the block.
    /// </summary>
    internal static unsafe std.allocator<ClsProduct>* ToAllocatorPtr(LayoutBlock24* block)
    {
        return (std.allocator<ClsProduct>*)block;
    }

    /// <summary>
    /// Has an empty body, so no element in the range is touched. Storage for the range is released
    /// only through FreeArray.
    /// </summary>
    internal static unsafe void DeallocateRange(ClsProduct* first, ClsProduct* last, std.allocator<ClsProduct>* allocator)
    {
    }

    internal static unsafe std.allocator<ClsProduct>* AsAllocatorFromContainer(Block24D* container)
    {
        return (std.allocator<ClsProduct>*)container;
    }

    /// <summary>
    /// Each ClsProduct element counts as 4 bytes here, matching GetMaxProductCount and the
    /// int-sized copies in CopyProductInt. For example, a count of 10 frees 40 bytes. The allocator
    /// argument is not used.
    /// </summary>
    internal static unsafe void FreeArray(std.allocator<ClsProduct>* allocator, ClsProduct* ptr, ulong count)
    {
        Deallocate(ptr, count * 4ul);
    }

    /// <summary>
    /// Has an empty body; the container base holds nothing that needs resetting here.
    /// </summary>
    internal static unsafe void ResetContainerBase(std._Container_base0* container)
    {
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsNotSupported()
    {
        return false;
    }

    /// <summary>
    /// Stores only the address of productsInUse in the first 8 bytes of holder, not a copy of the
    /// flags. The flags must therefore stay alive for as long as the holder reads through that
    /// pointer. The holder is returned for chaining.
    /// </summary>
    internal static unsafe ce.__l2.jh* SetProductFlags(ce.__l2.jh* holder, Platform.ProductInfo.ProductFlags* productsInUse)
    {
        *(Platform.ProductInfo.ProductFlags**)holder = productsInUse;
        return holder;
    }

    /// <summary>
    /// Reads the vector's first pointer-sized field and returns it as the element pointer; the
    /// vector itself is not changed.
    /// </summary>
    internal static unsafe int* GetVectorBegin(std.vector<int>* vector)
    {
        return *(int**)vector;
    }

    internal static unsafe int* PassThroughIntPtr(int* ptr)
    {
        return ptr;
    }

    /// <summary>
    /// Returns target unchanged and copies nothing from source, so assignment leaves the target
    /// exactly as it was.
    /// </summary>
    internal static unsafe std.jr* CopyAssign(std.jr* target, std.jr* source)
    {
        return target;
    }

    internal static unsafe void DestroyIntRange(int* first, int* last, std.allocator<int>* allocator)
    {
    }

    /// <summary>
    /// Reinterprets the vector's own address as its int allocator; nothing is read from the vector.
    /// </summary>
    internal static unsafe std.allocator<int>* ToIntAllocator(std.vector<int>* vector)
    {
        return (std.allocator<int>*)vector;
    }

    /// <summary>
    /// Frees count × 4 bytes, one int per element. For example, 6 ints release 24 bytes.
    /// </summary>
    internal static unsafe void FreeIntArray(std.allocator<int>* allocator, int* ptr, ulong count)
    {
        Deallocate(ptr, count * 4ul);
    }

    internal static unsafe std.allocator<int>* ToIntAllocatorFromBlock(Block24E* block)
    {
        return (std.allocator<int>*)block;
    }

    /// <summary>
    /// Returns whatever klu returns; no instance is needed.
    /// </summary>
    internal static unsafe CRuntimeClass* GetRuntimeClass()
    {
        return klu();
    }

    /// <summary>
    /// The dialog pointer is not used. The message map comes from GetChangePasswordThisMessageMap.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetChangePasswordMessageMap(CChangePasswordDlg* dialog)
    {
        return GetChangePasswordThisMessageMap();
    }

    /// <summary>
    /// Shows the help through ShowChangePasswordHelp, then returns 1 to MFC so the help request
    /// counts as handled and default help processing is not run.
    /// </summary>
    internal static unsafe int OnHelpInfoChangePassword(CChangePasswordDlg* dialog, tagHELPINFO* helpInfo)
    {
        ShowChangePasswordHelp(dialog);
        return 1;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StringsEqual(ATL.CStringW* first, ATL.CStringW* second)
    {
        // Equal only when CStringCompare returns 0.
        return CStringCompare(first, GetString((ATL.CSimpleString*)second)) == 0;
    }

    internal static unsafe int CreateDialogFromId(CDialog* dialog, uint templateId, CWnd* parentWindow)
    {
        // The template id is cut to its low 16 bits before being widened, so only those bits reach
        // CDialogCreate. For example, 0x10065 is passed as 0x65.
        return CDialogCreate(dialog, (ulong)(ushort)templateId, parentWindow);
    }

    /// <summary>
    /// Has an empty body, so dumping an object through this writes nothing to the dump context.
    /// </summary>
    internal static unsafe void DumpObject(CObject* obj, CDumpContext* dumpContext)
    {
    }

    internal static unsafe void NoOpObject(CObject* obj)
    {
    }

    /// <summary>
    /// Has an empty body; neither reading from nor writing to the archive takes place here.
    /// </summary>
    internal static unsafe void SerializeObject(CObject* obj, CArchive* archive)
    {
    }

    /// <summary>
    /// Passes the text, caption and style straight to CWndMessageBox and returns its result, which
    /// is the button the user chose.
    /// </summary>
    internal static unsafe int ShowMessageBox(CWnd* window, char* text, char* caption, uint type)
    {
        return CWndMessageBox(window, text, caption, type);
    }

    /// <summary>
    /// Has an empty body, so no control is exchanged with member data on this path.
    /// </summary>
    internal static unsafe void DoDataExchange(CWnd* window, CDataExchange* dataExchange)
    {
    }

    /// <summary>
    /// Frees memory through the unsized delete, unlike the sized delete calls elsewhere in this
    /// class.
    /// </summary>
    internal static unsafe void DeleteMemory(void* memory)
    {
        delete(memory);
    }

    internal static unsafe CRuntimeClass* GetRuntimeClassOf()
    {
        return klu();
    }

    /// <summary>
    /// The dialog pointer is not used. The map comes from GetCommuteThisMessageMap.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetCommuteMessageMap(CCommuteLicenseDlg* dialog)
    {
        return GetCommuteThisMessageMap();
    }

    /// <summary>
    /// Returns 1 after showing the commute-license help, which tells MFC the request was handled.
    /// </summary>
    internal static unsafe int OnHelpInfoCommuteLicense(CCommuteLicenseDlg* dialog, tagHELPINFO* helpInfo)
    {
        ShowCommuteLicenseHelp(dialog);
        return 1;
    }

    /// <summary>
    /// Treats the item as its FeatureItem base and hands it to gwd. The same pointer is returned
    /// for chaining.
    /// </summary>
    internal static unsafe CommuteItem* ResetCommuteItem(CommuteItem* item)
    {
        gwd((FeatureItem*)item);
        return item;
    }

    /// <summary>
    /// Runs the FeatureItem destructor on the item in every case. Only when bit 0 of flags is set
    /// are the item's 120 bytes also freed. For example, flags 0 destroys in place and flags 1
    /// destroys and frees. The original pointer is returned either way, even after it has been
    /// freed.
    /// </summary>
    internal static unsafe void* DeleteCommuteItem(CommuteItem* item, uint flags)
    {
        FeatureItemDestructor((FeatureItem*)item);
        if ((flags & 1u) != 0u)
        {
            delete(item, 120ul);
        }
        return item;
    }

    /// <summary>
    /// Destroys the item in place without freeing its memory, like DeleteCommuteItem called with
    /// bit 0 of flags clear.
    /// </summary>
    internal static unsafe void DestroyCommuteItem(CommuteItem* item)
    {
        FeatureItemDestructor((FeatureItem*)item);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorsEqual(std.FeatureItemConstIterator* left, std.FeatureItemConstIterator* right)
    {
        return *(long*)left == *(long*)right;
    }

    /// <summary>
    /// Follows the iterator's node pointer and steps 16 bytes into the node, where the stored
    /// FeatureItem pointer sits in these 24-byte nodes.
    /// </summary>
    internal static unsafe FeatureItem** GetNodeHeadPtr(std.FeatureItemConstIterator* iterator)
    {
        return (FeatureItem**)(*(byte**)iterator + 16);
    }

    /// <summary>
    /// Copies the list's first field, its head node pointer, into the iterator, so the iterator
    /// starts at that head.
    /// </summary>
    internal static unsafe std.FeatureItemConstIterator* CopyIteratorFrom(AllocSource* source, std.FeatureItemConstIterator* target)
    {
        *(long*)target = *(long*)source;
        return target;
    }

    /// <summary>
    /// Only the node pointer is stored; the list argument is not recorded in the iterator.
    /// </summary>
    internal static unsafe std.FeatureItemConstIterator* InitIteratorNode(std.FeatureItemConstIterator* iterator, NodeLink* node, std.FeatureItemListData* list)
    {
        *(NodeLink**)iterator = node;
        return iterator;
    }

    internal static unsafe void ResetIteratorBase(std._Iterator_base0* iterator, void* container)
    {
    }

    /// <summary>
    /// Any read that returns fewer bytes than count raises an archive exception through
    /// AfxThrowArchiveException instead of returning. A caller that gets control back therefore has
    /// exactly count bytes in the buffer.
    /// </summary>
    internal static unsafe void ReadArchiveBytes(CArchive* archive, void* buffer, uint count)
    {
        if (Read(archive, buffer, count) != count)
        {
            AfxThrowArchiveException(3, null);
        }
    }

    internal static unsafe void ReleaseObject(CObject* obj)
    {
    }

    internal static unsafe CObject* ToObjectPtr(CObject* obj)
    {
        return obj;
    }

    /// <summary>
    /// Integer division by 86400, the number of seconds in a day, drops any part day. For example,
    /// 90000 seconds gives 1, and -90000 gives -1 because the division truncates toward zero.
    /// </summary>
    internal static unsafe long GetTimeSpanDays(ATL.CTimeSpan* span)
    {
        return *(long*)span / 86400L;
    }

    /// <summary>
    /// Overwrites the span's 64-bit second count directly, so any earlier value is discarded.
    /// </summary>
    internal static unsafe ATL.CTimeSpan* SetTimeSpanSeconds(ATL.CTimeSpan* span, long seconds)
    {
        *(long*)span = seconds;
        return span;
    }

    internal static unsafe ATL.CTimeSpan* SetTimeSpanParts(ATL.CTimeSpan* span, int days, int hours, int minutes, int seconds)
    {
        *(long*)span = ((days * 24L + hours) * 60L + minutes) * 60L + seconds;
        return span;
    }

    internal static unsafe long GetTimeSpanSeconds(ATL.CTimeSpan* span)
    {
        return *(long*)span;
    }

    /// <summary>
    /// Stores the raw second count as the time value, with no range check.
    /// </summary>
    internal static unsafe ATL.CTime* SetTimeFromSeconds(ATL.CTime* time, long seconds)
    {
        *(long*)time = seconds;
        return time;
    }

    /// <summary>
    /// Stores the current time as returned by _time64, as a 64-bit second count.
    /// </summary>
    internal static unsafe ATL.CTime* SetTimeToNow(ATL.CTime* time)
    {
        *(long*)time = _time64(null);
        return time;
    }

    /// <summary>
    /// Changes only the stored data of the item (mask 4, subitem 0); no text, image or state is
    /// passed. The data goes in as the lParam argument.
    /// </summary>
    internal static unsafe int SetListItemData(CListCtrl* list, int item, ulong data)
    {
        return SetItem(list, item, 0, 4u, null, 0, 0u, 0u, (long)data);
    }

    /// <summary>
    /// Inserts text only (mask 1), with no image and zero state. The result is InsertItem's return
    /// value.
    /// </summary>
    internal static unsafe int InsertListItemText(CListCtrl* list, int item, char* text)
    {
        return InsertItem(list, 1u, item, text, 0u, 0u, 0, 0L);
    }

    internal static unsafe long SendMessage(HWND__* window, uint message, ulong wParam, long lParam)
    {
        return SendMessageW(window, message, wParam, lParam);
    }

    /// <summary>
    /// Allocates nothing: the size is ignored and the given address is returned, so construction
    /// happens in storage the caller already owns.
    /// </summary>
    internal static unsafe void* AllocateAt(ulong size, void* where)
    {
        return where;
    }

    /// <summary>
    /// Every path ends in a throw. The one value checked here goes to AfxThrowMemoryException, and
    /// any other value, including success codes, goes to AfxThrowOleException.
    /// </summary>
    internal static void ThrowIfFailed(int hr)
    {
        if (hr == unchecked((int)0x8007000E))
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    internal static unsafe CRuntimeClass* GetRuntimeClassCreateCleaning()
    {
        return klu();
    }

    internal static unsafe AFX_MSGMAP* GetCleaningMessageMap(CreateCleaningDlg* dialog)
    {
        return GetCleaningThisMessageMap();
    }

    /// <summary>
    /// Calls gzp and then gzq on the same dialog, in that order.
    /// </summary>
    internal static unsafe void InitCreateCleaningDlg(CreateCleaningDlg* dialog)
    {
        gzp(dialog);
        gzq(dialog);
    }

    internal static unsafe int GetLicenseOptionValue(CLicenseOption* option)
    {
        // Returns the first 4 bytes of the option read as an int.
        return *(int*)option;
    }

    internal static unsafe CProductTable* GetProductTable()
    {
        if (s_productTable == null)
        {
            // Lazy creation on the first call. The raw block is 383040 bytes, and the same size is
            // passed to delete if the constructor throws.
            CProductTable* memory = (CProductTable*)@new(383040ul);
            bool constructed = false;
            CProductTable* table;
            try
            {
                // A null block from new leaves table null. s_productTable then stays null and is not cached,
                // so every later call retries the allocation.
                table = memory != null ? CProductTableConstructor(memory) : null;
                constructed = true;
            }
            finally
            {
                // constructed is still false only when CProductTableConstructor threw. The raw
                // block is then freed before the exception propagates, and s_productTable stays
                // null.
                if (!constructed)
                {
                    delete(memory, 383040ul);
                }
            }
            // s_productTable is set only after construction has finished, so a caller never gets a half-built
            // table back.
            s_productTable = table;
        }
        return s_productTable;
    }

    internal static unsafe Platform.ProductInfo.ProductFlags* CopyProductFlags(Platform.ProductInfo.ProductFlags* target, Platform.ProductInfo.ProductFlags* source)
    {
        // Both flags objects are viewed as LayoutBlock24 for the copy done by njf. The target is
        // returned for chaining.
        njf((LayoutBlock24*)target, (LayoutBlock24*)source);
        return target;
    }

    /// <summary>
    /// Only the CStringW at the start of the info is destroyed; nothing else in it is released
    /// here.
    /// </summary>
    internal static unsafe void ClearLicenseInfo(LicenseInfo* info)
    {
        CStringDestructor((ATL.CStringW*)info);
    }

    /// <summary>
    /// The function argument is ignored, and compare is returned unchanged.
    /// </summary>
    internal static unsafe pLicenseConfigCompare* ReturnConfigCompare(pLicenseConfigCompare* compare, pLicenseConfigCompare* function)
    {
        return compare;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool LicenseIteratorsEqual(std.LicenseOptionPtrConstIterator* left, std.LicenseOptionPtrConstIterator* right)
    {
        return *(long*)left == *(long*)right;
    }

    /// <summary>
    /// The CLicenseOption pointer is stored 16 bytes into each 24-byte list node.
    /// </summary>
    internal static unsafe CLicenseOption** GetLicenseOptionHead(std.LicenseOptionPtrIterator* iterator)
    {
        return (CLicenseOption**)(*(byte**)iterator + 16);
    }

    internal static unsafe void PushBackLicenseOption(ModuleState* list, CLicenseOption** value)
    {
        // The list's first field, its head node, is what EmplaceLicenseOption receives as the position.
        EmplaceLicenseOption(list, *(ProfileLink**)list, value);
    }

    /// <summary>
    /// The iterator starts at the list's head node, copied from the list's first field.
    /// </summary>
    internal static unsafe std.LicenseOptionPtrIterator* CopyLicenseOptionIter(ModuleState* list, std.LicenseOptionPtrIterator* target)
    {
        *(long*)target = *(long*)list;
        return target;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool LicenseNodeIteratorsEqual(std.LicenseOptionConstIterator* left, std.LicenseOptionConstIterator* right)
    {
        return *(long*)left == *(long*)right;
    }

    /// <summary>
    /// Unlike GetLicenseOptionHead, this returns the address 16 bytes into the node as a
    /// CLicenseOption itself rather than as a pointer to one.
    /// </summary>
    internal static unsafe CLicenseOption* GetLicenseOptionNode(std.LicenseOptionConstIterator* iterator)
    {
        return (CLicenseOption*)(*(byte**)iterator + 16);
    }

    internal static unsafe std.LicenseOptionPtrIterator* InitLicenseOptionIter(std.LicenseOptionPtrIterator* iterator, ProfileLink* node, std.LicenseOptionPtrListData* list)
    {
        *(ProfileLink**)iterator = node;
        return iterator;
    }

    internal static unsafe std.allocator<ClsProduct>* ForwardAllocator(std.allocator<ClsProduct>* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Returns the old pointer and stores the new one. For example, if *value is A and *newValue is
    /// B, A is returned and *value becomes B.
    /// </summary>
    internal static unsafe ClsProduct* ExchangeProductPtr(ClsProduct** value, void** newValue)
    {
        ClsProduct* previous = *value;
        *value = *(ClsProduct**)newValue;
        return previous;
    }

    internal static unsafe CLicenseOption** GetLicenseOptionPtrHead(std.LicenseOptionPtrConstIterator* iterator)
    {
        return (CLicenseOption**)(*(byte**)iterator + 16);
    }

    internal static unsafe std.LicenseOptionPtrConstIterator* InitLicenseIterNode(std.LicenseOptionPtrConstIterator* iterator, ProfileLink* node, std.LicenseOptionPtrListData* list)
    {
        *(ProfileLink**)iterator = node;
        return iterator;
    }

    internal static unsafe void ReleaseLicenseList(std.LicenseOptionPtrListData* list)
    {
    }

    /// <summary>
    /// Reinterprets the list's address as its node allocator; no field is read.
    /// </summary>
    internal static unsafe ProfileHolder* ToLicenseHeadPtr(ModuleState* list)
    {
        return (ProfileHolder*)list;
    }

    internal static unsafe std.LicenseOptionConstIterator* CopyNodeIterator(std.LicenseOptionList* source, std.LicenseOptionConstIterator* target)
    {
        *(long*)target = *(long*)source;
        return target;
    }

    /// <summary>
    /// The other allocator is ignored; the first argument is returned unchanged.
    /// </summary>
    internal static unsafe std.allocator<ClsProduct>* ReturnAllocatorArg(std.allocator<ClsProduct>* allocator, std.allocator<ClsProduct>* other)
    {
        return allocator;
    }

    internal static unsafe std.allocator<ClsProduct>* ToAllocatorPtrB(LayoutBlock24* block)
    {
        return (std.allocator<ClsProduct>*)block;
    }

    /// <summary>
    /// Copies nothing from source, so the target is left unchanged and returned.
    /// </summary>
    internal static unsafe std.allocator<ClsProduct>* AssignAllocator(std.allocator<ClsProduct>* target, std.allocator<ClsProduct>* source)
    {
        return target;
    }

    internal static unsafe std.LicenseOptionConstIterator* InitNodeIter(std.LicenseOptionConstIterator* iterator, std.LicenseOptionNode* node, std.LicenseOptionListData* list)
    {
        *(std.LicenseOptionNode**)iterator = node;
        return iterator;
    }

    /// <summary>
    /// Frees one 24-byte license-option node; the allocator argument is not used.
    /// </summary>
    internal static unsafe void DeallocateLicenseNodes(ProfileHolder* allocator, ProfileLink* ptr)
    {
        Deallocate(ptr, 24ul);
    }

    internal static unsafe CLicenseOption** IdentityLicenseOptionPtr(CLicenseOption** value)
    {
        return value;
    }

    internal static unsafe ClsProduct** IdentityProductPtr(ClsProduct** value)
    {
        return value;
    }

    internal static unsafe ClsProduct* DereferenceProductPtr(ClsProduct** value)
    {
        return *value;
    }

    internal static unsafe std.allocator<ClsProduct>* IdentityAllocator(std.allocator<ClsProduct>* allocator)
    {
        return allocator;
    }

    internal static unsafe ClsProduct** IdentityProductPtrB(ClsProduct** value)
    {
        return value;
    }

    internal static unsafe ClsProduct** IdentityProductPtrC(ClsProduct** value)
    {
        return value;
    }

    internal static unsafe ClsProduct* DereferenceProductIter(ClsProduct** iterator)
    {
        return *iterator;
    }

    internal static unsafe ClsProduct* DereferenceProductSeek(ClsProduct** iterator)
    {
        return *iterator;
    }

    internal static unsafe std.LicenseOptionListData* IdentityNodeBase(std.LicenseOptionListData* value)
    {
        return value;
    }

    internal static unsafe ProfileHolder* ToLicenseHeadFromBlock(Block16L* block)
    {
        return (ProfileHolder*)block;
    }

    internal static unsafe ulong GetLicenseMaxSize(ModuleState* list)
    {
        return 768614336404564650ul;
    }

    internal static unsafe std.ft* InitNodeHead(std.ft* head, std.LicenseOptionNode* node, std.LicenseOptionListData* list)
    {
        *(std.LicenseOptionNode**)head = node;
        return head;
    }

    internal static unsafe std.allocator<ClsProduct>* AsAllocatorFromContainerB(Block24D* block)
    {
        return (std.allocator<ClsProduct>*)block;
    }

    internal static unsafe CLicenseOption** IdentityLicenseOptionVal(CLicenseOption** value)
    {
        return value;
    }

    /// <summary>
    /// Has an empty body: a stored CLicenseOption pointer needs no teardown, and the option it
    /// points to is not freed.
    /// </summary>
    internal static unsafe void DestroyLicenseOption(ProfileHolder* allocator, CLicenseOption** ptr)
    {
    }

    internal static unsafe void DeallocateLicenseNode(ProfileHolder* allocator, ProfileLink* ptr)
    {
        Deallocate(ptr, 24ul);
    }

    /// <summary>
    /// Copies the pointer value into place, so both slots then refer to the same CLicenseOption.
    /// </summary>
    internal static unsafe void ConstructLicenseOption(ProfileHolder* allocator, CLicenseOption** ptr, CLicenseOption** value)
    {
        *ptr = *value;
    }

    internal static unsafe ClsProduct* IdentityProduct(ClsProduct* ptr)
    {
        return ptr;
    }

    internal static unsafe ClsProduct* IdentityProductVal(ClsProduct* value)
    {
        return value;
    }

    internal static unsafe void AssignNodePtr(ProfileLink** target, ProfileLink** source)
    {
        *target = *source;
    }

    internal static unsafe void ReleaseFx(std.fx* value)
    {
    }

    /// <summary>
    /// Same 24-byte-node limit as GetLicenseMaxSize, reported through the allocator.
    /// </summary>
    internal static unsafe ulong GetLicenseMaxCount(ProfileHolder* allocator)
    {
        return 768614336404564650ul;
    }

    internal static unsafe ProfileHolder* ToLicenseHeadFromList(ModuleState* list)
    {
        return (ProfileHolder*)list;
    }

    /// <summary>
    /// Reads the count through the pointer and hands it to AllocateProductArray, which rejects a
    /// count that is too large before allocating.
    /// </summary>
    internal static unsafe ClsProduct* AllocateProducts(std.allocator<ClsProduct>* allocator, ulong* count)
    {
        return AllocateProductArray(allocator, *count);
    }

    internal static unsafe ulong GetAllocatorMaxCount(LayoutBlock24* block)
    {
        return 4611686018427387903ul;
    }

    internal static unsafe ulong GetProductAllocatorMaxCount(std.allocator<ClsProduct>* allocator)
    {
        return 4611686018427387903ul;
    }

    internal static unsafe void DestroyLicenseOptionPtr(CLicenseOption** location)
    {
    }

    internal static unsafe void DestroyNodePtr(ProfileLink** obj)
    {
    }

    /// <summary>
    /// Copies the pointer into the location and returns the location for chaining.
    /// </summary>
    internal static unsafe CLicenseOption** AssignLicenseOptionPtr(CLicenseOption** location, CLicenseOption** value)
    {
        *location = *value;
        return location;
    }

    internal static unsafe ClsProduct* IdentityProductArg(ClsProduct* value)
    {
        return value;
    }

    /// <summary>
    /// ClsProduct values are copied as a single int, in line with the 4-byte element size used by
    /// the product allocation helpers.
    /// </summary>
    internal static unsafe void CopyProductInt(std.allocator<ClsProduct>* allocator, ClsProduct* ptr, ClsProduct* value)
    {
        *(int*)ptr = *(int*)value;
    }

    internal static unsafe ProfileLink** IdentityNodePtr(ProfileLink** value)
    {
        return value;
    }

    internal static unsafe ProfileLink** IdentityNodePtrB(ProfileLink** value)
    {
        return value;
    }

    internal static unsafe ProfileLink** AssignNodePtrB(ProfileLink** location, ProfileLink** value)
    {
        *location = *value;
        return location;
    }

    internal static unsafe ProfileHolder* ToLicenseHeadFromBlockB(Block16L* block)
    {
        return (ProfileHolder*)block;
    }

    /// <summary>
    /// Frees count × 24 bytes. For example, 3 nodes release 72 bytes.
    /// </summary>
    internal static unsafe void DeallocateLicenseArray(ProfileHolder* allocator, ProfileLink* ptr, ulong count)
    {
        Deallocate(ptr, count * 24ul);
    }

    internal static unsafe ProfileLink* AllocateLicenseNodes(ProfileHolder* allocator, ulong count)
    {
        // The byte size is checked against the 24-byte node limit before allocating, so an
        // oversized count reaches ThrowBadArrayNewLength rather than a short block.
        return (ProfileLink*)AllocateRawChecked(GetMaxLicenseCount(count));
    }

    internal static unsafe void DeallocateLicenseNodesN(ProfileHolder* allocator, ProfileLink* ptr, ulong count)
    {
        Deallocate(ptr, count * 24ul);
    }

    /// <summary>
    /// A zero count gives null without allocating, and a count above the 4-byte limit ends in
    /// ThrowBadArrayNewLength before any memory is requested.
    /// </summary>
    internal static unsafe ClsProduct* AllocateProductArray(std.allocator<ClsProduct>* allocator, ulong count)
    {
        return (ClsProduct*)AllocateRawChecked(GetMaxProductCount(count));
    }

    internal static unsafe ClsProduct* AssignProductInt(ClsProduct* location, ClsProduct* value)
    {
        *(int*)location = *(int*)value;
        return location;
    }

    /// <summary>
    /// Turns a count of 24-byte nodes into bytes. 768614336404564650 is the largest count whose
    /// product with 24 still fits in 64 bits (768614336404564650 × 24 = 18446744073709551600), and
    /// any larger count goes to ThrowBadArrayNewLength. For example, 10 nodes give 240 bytes.
    /// </summary>
    internal static ulong GetMaxLicenseCount(ulong count)
    {
        if (count > 768614336404564650ul)
        {
            ThrowBadArrayNewLength();
        }
        return count * 24ul;
    }

    /// <summary>
    /// Same rule as GetMaxLicenseCount but for 4-byte elements. 4611686018427387903 × 4 =
    /// 18446744073709551612 still fits in 64 bits, and any larger count throws. For example, 10
    /// elements give 40 bytes.
    /// </summary>
    internal static ulong GetMaxProductCount(ulong count)
    {
        if (count > 4611686018427387903ul)
        {
            ThrowBadArrayNewLength();
        }
        return count * 4ul;
    }

    /// <summary>
    /// Plain new with no zero or size check, unlike AllocateRawChecked.
    /// </summary>
    internal static unsafe void* AllocateRaw(ulong bytes)
    {
        return @new(bytes);
    }

    /// <summary>
    /// A zero-byte request returns null without allocating, so an empty array comes back as null
    /// rather than as a block. Requests of 4096 bytes or more go through AllocateLargeBlock instead of plain new.
    /// </summary>
    internal static unsafe void* AllocateRawChecked(ulong bytes)
    {
        if (bytes == 0ul)
        {
            return null;
        }
        if (bytes >= 4096ul)
        {
            return AllocateLargeBlock(bytes);
        }
        return @new(bytes);
    }

    internal static long GetMaxSignedLong()
    {
        return long.MaxValue;
    }

    /// <summary>
    /// Returns left whenever *right is at least *left, so the pointer returned is the one to the
    /// smaller value, and left on a tie. For example, with *left 3 and *right 5 the result is left.
    /// </summary>
    internal static unsafe ulong* MaxUlongPtr(ulong* left, ulong* right)
    {
        return *right >= *left ? left : right;
    }

    internal static unsafe void ResetProxyImpl(std._Fake_proxy_ptr_impl* proxy)
    {
    }

    /// <summary>
    /// The allocator and container arguments are not used; the proxy is returned as given.
    /// </summary>
    internal static unsafe std._Fake_proxy_ptr_impl* InitProxyImpl(std._Fake_proxy_ptr_impl* proxy, std._Fake_allocator* allocator, std._Container_base0* container)
    {
        return proxy;
    }

    internal static unsafe void SwapContainerBase(std._Container_base0* container, std._Container_base0* other)
    {
    }

    internal static unsafe void InitContainerBase(std._Container_base0* container, std._Fake_allocator* allocator)
    {
    }

    internal static unsafe CRuntimeClass* GetRuntimeClassConfigure()
    {
        return klu();
    }

    /// <summary>
    /// The message map comes from hex; the dialog pointer is not used.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetDefinedServerMessageMap(ConfigureDefinedServerDlg* dialog)
    {
        return hex();
    }

    internal static unsafe void ResetDefinedServerDlg(ConfigureDefinedServerDlg* dialog)
    {
        // Passes the dialog as a plain CDialog to knz, the same call ResetLicenseServerDlg makes.
        knz((CDialog*)dialog);
    }

    /// <summary>
    /// Returns 1 so MFC treats the help request as handled after ShowDefinedServerHelp runs.
    /// </summary>
    internal static unsafe int OnHelpInfoDefinedServer(ConfigureDefinedServerDlg* dialog, tagHELPINFO* helpInfo)
    {
        ShowDefinedServerHelp(dialog);
        return 1;
    }

    /// <summary>
    /// Bitwise OR of the two flag values, so every flag set in either argument is set in the
    /// result.
    /// </summary>
    internal static ClsShowError CombineShowErrors(ClsShowError first, ClsShowError second)
    {
        return first | second;
    }

    internal static unsafe int RemoveFileSpec(char* path)
    {
        // Edits the path in place and returns PathRemoveFileSpecW's result.
        return PathRemoveFileSpecW(path);
    }

    /// <summary>
    /// The servercode's first field is treated as a CStringW and receives the new text through
    /// CStringAssign.
    /// </summary>
    internal static unsafe MatchingServercode* AssignServercode(MatchingServercode* target, ATL.CStringW* servercode)
    {
        CStringAssign((ATL.CStringW*)target, servercode);
        return target;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsServerNameValid(ATL.CStringW* serverName)
    {
        return krt(serverName);
    }

    internal static unsafe CRuntimeClass* GetRuntimeClassConfigureLicense()
    {
        return klu();
    }

    internal static unsafe AFX_MSGMAP* GetLicenseServerMessageMap(CConfigureLicenseServerDlg* dialog)
    {
        return GetLicenseServerThisMessageMap();
    }

    /// <summary>
    /// The dialog pointer is not used; only VLScleanup is called.
    /// </summary>
    internal static unsafe void CleanupLicenseServer(CConfigureLicenseServerDlg* dialog)
    {
        VLScleanup();
    }

    internal static unsafe int OnHelpInfoLicenseServer(CConfigureLicenseServerDlg* dialog, tagHELPINFO* helpInfo)
    {
        ShowLicenseServerHelp(dialog);
        return 1;
    }

    internal static unsafe void SearchNetworkOnly(CConfigureLicenseServerDlg* dialog)
    {
        // Searches the network only, with dongle search turned off.
        SearchForLicenseServers(dialog, NETWORK_SEARCH.SEARCH_NETWORK, DONGLE_SEARCH.NO_DONGLE_SEARCH);
    }

    internal static unsafe void SearchDonglesOnly(CConfigureLicenseServerDlg* dialog)
    {
        // The mirror of SearchNetworkOnly: dongles are searched and the network is not.
        SearchForLicenseServers(dialog, NETWORK_SEARCH.NO_NETWORK_SEARCH, DONGLE_SEARCH.SEARCH_ALL_DONGLES);
    }

    internal static unsafe void ResetLicenseServerDlg(CConfigureLicenseServerDlg* dialog)
    {
        knz((CDialog*)dialog);
    }

    internal static unsafe uint SelectServerItem(CConfigureLicenseServerDlg* dialog, ServerItem* serverItem)
    {
        // Always passes true as the third argument to hhe, together with the given server item.
        return hhe(dialog, serverItem, true);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SearchServers(CConfigureLicenseServerDlg* dialog, NETWORK_SEARCH searchNetwork, DONGLE_SEARCH searchDongles)
    {
        // Unlike the two fixed searches above, this passes true as a fourth argument to SearchForLicenseServers.
        return SearchForLicenseServers(dialog, searchNetwork, searchDongles, true);
    }

    internal static unsafe void InitPopupMenu(CConfigureLicenseServerDlg* dialog, CMenu* menu)
    {
        // The menu argument is not used; only the dialog, seen as a CWnd, goes to kqq.
        kqq((CWnd*)dialog);
    }

    internal static unsafe void ClearOfContainer(std.of* container)
    {
        // The same container address is passed to hmg under two types, once as std.ov and once as
        // NodeBuffer.
        hmg((std.ov*)container, (NodeBuffer*)container);
    }

    internal static unsafe void ReleasePath(ATL.CPath* path)
    {
        CStringDestructor((ATL.CStringW*)path);
    }

    /// <summary>
    /// Same pattern as DeleteCommuteItem, but a freed FeatureItem is 104 bytes. For example, flags
    /// 1 destroys and frees, and flags 0 only destroys.
    /// </summary>
    internal static unsafe void* DeleteFeatureItem(FeatureItem* item, uint flags)
    {
        FeatureItemDestructor(item);
        if ((flags & 1u) != 0u)
        {
            delete(item, 104ul);
        }
        return item;
    }

    internal static unsafe void ReleaseServercode(MatchingServercode* servercode)
    {
        CStringDestructor((ATL.CStringW*)servercode);
    }

    internal static unsafe MatchingServercode* AssignServercodeFrom(MatchingServercode* target, MatchingServercode* source)
    {
        // Copies the source's string into the target's through CStringAssign. The first field of
        // each servercode is treated as a CStringW.
        CStringAssign((ATL.CStringW*)target, (ATL.CStringW*)source);
        return target;
    }

    internal static unsafe int CopyPathString(d.oh* destination, char* source)
    {
        // The destination is treated as a 260-character buffer. A source that does not fit makes
        // wcscpy_s fail with a nonzero result rather than write past that size.
        return wcscpy_s((char*)destination, 260ul, source);
    }

    /// <summary>
    /// The inserter keeps only the container's address in its first field; later appends go through
    /// that pointer.
    /// </summary>
    internal static unsafe std.back_insert_iterator* InitBackInserter(std.back_insert_iterator* iterator, MaxCountSource* container)
    {
        *(MaxCountSource**)iterator = container;
        return iterator;
    }

    internal static unsafe std.ConfigDetailsUncheckedIterator* InitUncheckedIterator(std.ConfigDetailsUncheckedIterator* target, std.ConfigDetailsIterator* source)
    {
        *(long*)target = *(long*)source;
        return target;
    }

    internal static unsafe std.back_insert_iterator* IdentityBackInserter(std.back_insert_iterator* iterator)
    {
        return iterator;
    }

    internal static unsafe std.ConfigDetailsUncheckedIterator* InitUncheckedIteratorB(std.ConfigDetailsUncheckedIterator* target, std.ConfigDetailsIterator* source)
    {
        *(long*)target = *(long*)source;
        return target;
    }

    internal static unsafe void ClearOj(std.oj* container)
    {
        hmg((std.ov*)container, (NodeBuffer*)container);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ConfigIteratorsEqual(ListHead* left, ListHead* right)
    {
        // Config iterators are equal exactly when their first 8 bytes, the node pointers, match.
        return *(long*)left == *(long*)right;
    }

    internal static unsafe ConfigureServerDetails** GetConfigHead(ListHead* iterator)
    {
        // The ConfigureServerDetails pointer sits 16 bytes into each list node.
        return (ConfigureServerDetails**)(*(byte**)iterator + 16);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ConfigIteratorsEqualB(std.ok* left, std.ok* right)
    {
        return *(long*)left == *(long*)right;
    }

    internal static unsafe ConfigureServerDetails** GetConfigHeadNonConst(std.ConfigDetailsIterator* iterator)
    {
        return (ConfigureServerDetails**)(*(byte**)iterator + 16);
    }

    internal static unsafe FeatureItem** GetFeatureHead(std.FeatureItemIterator* iterator)
    {
        return (FeatureItem**)(*(byte**)iterator + 16);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ServerIteratorsEqual(std.ServerItemConstIterator* left, std.ServerItemConstIterator* right)
    {
        return *(long*)left == *(long*)right;
    }

    internal static unsafe ServerItem** GetServerHead(std.ServerItemIterator* iterator)
    {
        return (ServerItem**)(*(byte**)iterator + 16);
    }

    internal static unsafe void PushBackConfigDetails(MaxCountSource* list, ConfigureServerDetails** value)
    {
        // The list's head node is passed as the insertion position, as in PushBackLicenseOption.
        EmplaceConfigDetails(list, *(NodeIterator**)list, value);
    }

    internal static unsafe ListHead* CopyConfigIter(MaxCountSource* list, ListHead* target)
    {
        *(long*)target = *(long*)list;
        return target;
    }

    internal static unsafe std.ConfigDetailsIterator* CopyConfigIterNonConst(MaxCountSource* list, std.ConfigDetailsIterator* target)
    {
        *(long*)target = *(long*)list;
        return target;
    }

    /// <summary>
    /// Clearing is done by hnj on the whole list.
    /// </summary>
    internal static unsafe void ClearConfigContainer(MaxCountSource* list)
    {
        hnj(list);
    }

    internal static unsafe void PushBackFeatureItem(AllocSource* list, FeatureItem** value)
    {
        // The head node stored in the list's first field is the position given to
        // EmplaceFeatureItem.
        EmplaceFeatureItem(list, *(NodeLink**)list, value);
    }

    internal static unsafe std.FeatureItemIterator* CopyFeatureIterFrom(AllocSource* list, std.FeatureItemIterator* target)
    {
        *(long*)target = *(long*)list;
        return target;
    }

    internal static unsafe void ClearFeatureContainer(AllocSource* list)
    {
        // Clearing is done by hnm on the whole list.
        hnm(list);
    }

    /// <summary>
    /// The iterator receives the list's first 8 bytes, its head node pointer.
    /// </summary>
    internal static unsafe std.ServerItemIterator* CopyServerIter(std.op* list, std.ServerItemIterator* target)
    {
        *(long*)target = *(long*)list;
        return target;
    }

    internal static unsafe int RemovePathFileSpec(ATL.CPath* path)
    {
        // PathRemoveFileSpecW only writes a new terminator into the raw buffer. The ReleaseBuffer call with
        // -1 follows it and must stay after it.
        int result = PathRemoveFileSpecW(GetBuffer((ATL.CSimpleString*)path, GetLength((ATL.CSimpleString*)path)));
        ReleaseBuffer((ATL.CSimpleString*)path, -1);
        return result;
    }

    internal static unsafe ATL.CPath* AssignPath(ATL.CPath* path, char* pathText)
    {
        // Replaces the path text through CStringAssign; the CPath is handled as a CStringW.
        CStringAssign((ATL.CStringW*)path, pathText);
        return path;
    }

    /// <summary>
    /// Only the node is stored; the list argument is not used.
    /// </summary>
    internal static unsafe std.ConfigDetailsIterator* InitConfigNode(std.ConfigDetailsIterator* iterator, NodeIterator* node, ListData* list)
    {
        *(NodeIterator**)iterator = node;
        return iterator;
    }

    internal static unsafe std.FeatureItemIterator* InitFeatureNode(std.FeatureItemIterator* iterator, NodeLink* node, std.FeatureItemListData* list)
    {
        *(NodeLink**)iterator = node;
        return iterator;
    }

    internal static unsafe std.ServerItemIterator* InitServerNode(std.ServerItemIterator* iterator, std.ServerItemNode* node, std.ServerItemListData* list)
    {
        *(std.ServerItemNode**)iterator = node;
        return iterator;
    }

    internal static unsafe std.ok* InitConfigIterNodeB(std.ok* iterator, NodeIterator* node, ListData* list)
    {
        *(NodeIterator**)iterator = node;
        return iterator;
    }

    internal static unsafe void NoOpConfigRange(std.ConfigDetailsIterator* first, std.ConfigDetailsIterator* last)
    {
    }

    internal static unsafe ListData* IdentityListData(ListData* value)
    {
        return value;
    }

    internal static unsafe MaxCountSource* IdentityMaxCountSource(MaxCountSource* value)
    {
        return value;
    }

    internal static unsafe void NoOpSwapNodeAllocator(NodeAllocator* left, NodeAllocator* right)
    {
    }

    /// <summary>
    /// The two iterators are passed to hnx by value, so the caller's copies are not changed.
    /// </summary>
    internal static unsafe void InsertConfigRange(MaxCountSource* list, ListHead first, ListHead last)
    {
        hnx(list, first, last);
    }

    internal static unsafe ListHead* IdentityListHead(ListHead* iterator)
    {
        return iterator;
    }

    internal static unsafe std.back_insert_iterator* IdentityBackInserterB(std.back_insert_iterator* iterator)
    {
        return iterator;
    }

    internal static unsafe std.back_insert_iterator* IdentityBackInserterC(std.back_insert_iterator* iterator)
    {
        return iterator;
    }

    internal static unsafe std.back_insert_iterator* InitBackInserterB(std.back_insert_iterator* iterator, MaxCountSource* container)
    {
        *(MaxCountSource**)iterator = container;
        return iterator;
    }

    /// <summary>
    /// Reinterprets the container's address with no offset; ToOwFromOj returns the same address
    /// under another type.
    /// </summary>
    internal static unsafe std.ov* ToOvFromOj(std.oj* container)
    {
        return (std.ov*)container;
    }

    internal static unsafe NodeBuffer* ToOwFromOj(std.oj* container)
    {
        return (NodeBuffer*)container;
    }

    internal static unsafe ListHead* InitConfigIterNode(ListHead* iterator, NodeIterator* node, ListData* list)
    {
        *(NodeIterator**)iterator = node;
        return iterator;
    }

    /// <summary>
    /// The unchecked iterator reaches the stored pointer at the same 16-byte offset into the node
    /// as the checked one.
    /// </summary>
    internal static unsafe ConfigureServerDetails** GetConfigHeadUnchecked(std.ConfigDetailsUncheckedIterator* iterator)
    {
        return (ConfigureServerDetails**)(*(byte**)iterator + 16);
    }

    internal static unsafe ConfigureServerDetails** GetConfigHeadOk(std.ok* iterator)
    {
        return (ConfigureServerDetails**)(*(byte**)iterator + 16);
    }

    internal static unsafe std.ConfigDetailsUncheckedIterator* CopyUncheckedFromIterator(std.ConfigDetailsIterator* source, std.ConfigDetailsUncheckedIterator* target)
    {
        *(long*)target = *(long*)source;
        return target;
    }

    /// <summary>
    /// The allocator argument is ignored and the pointer is returned as given.
    /// </summary>
    internal static unsafe AllocPointer* IdentityAllocPointer(AllocPointer* pointer, AllocPointer* allocator)
    {
        return pointer;
    }

    internal static unsafe ServerItem** GetServerHeadConst(std.ServerItemConstIterator* iterator)
    {
        return (ServerItem**)(*(byte**)iterator + 16);
    }

    internal static unsafe std.ServerItemConstIterator* InitServerIterNode(std.ServerItemConstIterator* iterator, std.ServerItemNode* node, std.ServerItemListData* list)
    {
        *(std.ServerItemNode**)iterator = node;
        return iterator;
    }

    internal static unsafe NodeAllocator* ToNodeAllocatorFromSource(MaxCountSource* list)
    {
        return (NodeAllocator*)list;
    }

    internal static unsafe NodeAllocator* ToNodeAllocatorFromSourceB(MaxCountSource* list)
    {
        return (NodeAllocator*)list;
    }

    internal static unsafe AllocPointer* ToAllocPointerFromSource(AllocSource* list)
    {
        return (AllocPointer*)list;
    }

    /// <summary>
    /// Copies nothing from source; the target is returned unchanged.
    /// </summary>
    internal static unsafe AllocPointer* AssignAllocPointer(AllocPointer* target, AllocPointer* source)
    {
        return target;
    }

    internal static unsafe std.ConfigDetailsUncheckedIterator* InitUncheckedNode(std.ConfigDetailsUncheckedIterator* iterator, NodeIterator* node, ListData* list)
    {
        *(NodeIterator**)iterator = node;
        return iterator;
    }

    internal static unsafe std.back_insert_iterator* IdentityBackInserterArg(std.back_insert_iterator* value)
    {
        return value;
    }

    internal static unsafe std.ConfigDetailsUncheckedIterator* IdentityUncheckedArg(std.ConfigDetailsUncheckedIterator* value)
    {
        return value;
    }

    /// <summary>
    /// List nodes of this kind are 72 bytes, unlike the 24-byte nodes freed elsewhere.
    /// </summary>
    internal static unsafe void DeallocateListNode(NodeBuffer* allocator, ListNode* ptr)
    {
        Deallocate(ptr, 72ul);
    }

    internal static unsafe ConfigureServerDetails** IdentityDetailsPtr(ConfigureServerDetails** value)
    {
        return value;
    }

    internal static unsafe void NoOpConfigRange2(ListHead* first, ListHead* last)
    {
    }

    internal static unsafe FeatureItem** IdentityFeaturePtr(FeatureItem** value)
    {
        return value;
    }

    internal static unsafe AllocPointer* IdentityAllocPointerArg(AllocPointer* value)
    {
        return value;
    }

    internal static unsafe std.FeatureItemConstIterator* IdentityFeatureConstIteratorArg(std.FeatureItemConstIterator* value)
    {
        return value;
    }

    /// <summary>
    /// Returns the old node pointer after storing the new one, so the caller can release or relink
    /// the old node.
    /// </summary>
    internal static unsafe NodeLink* ExchangeNodePtr(NodeLink** value, NodeLink** newValue)
    {
        NodeLink* previous = *value;
        *value = *newValue;
        return previous;
    }

    /// <summary>
    /// Same exchange for a 64-bit count. For example, with *value 5 and *newValue 0, 5 is returned
    /// and *value becomes 0.
    /// </summary>
    internal static unsafe ulong ExchangeUlong(ulong* value, ulong* newValue)
    {
        ulong previous = *value;
        *value = *newValue;
        return previous;
    }

    internal static unsafe MaxCountSource* IdentityMaxCountSourceArg(MaxCountSource* value)
    {
        return value;
    }

    internal static unsafe std.ov* IdentityOvArg(std.ov* value)
    {
        return value;
    }

    internal static unsafe void AssignNodeIteratorPtr(NodeIterator** target, NodeIterator** source)
    {
        *target = *source;
    }

    /// <summary>
    /// Frees one 24-byte node; the allocator argument is not used.
    /// </summary>
    internal static unsafe void DeallocateNodeIterator(NodeAllocator* allocator, NodeIterator* ptr)
    {
        Deallocate(ptr, 24ul);
    }

    internal static unsafe void AssignNodeLinkPtr(NodeLink** target, NodeLink** source)
    {
        *target = *source;
    }

    internal static unsafe void DeallocateNodeLink(AllocPointer* allocator, NodeLink* ptr)
    {
        Deallocate(ptr, 24ul);
    }

    internal static unsafe void DeallocateNodeLinkB(AllocPointer* allocator, NodeLink* ptr)
    {
        Deallocate(ptr, 24ul);
    }

    internal static unsafe NodeBuffer* ToNodeBufferFromBlock(Block16Y* block)
    {
        return (NodeBuffer*)block;
    }

    internal static unsafe NodeAllocator* ToNodeAllocatorFromBlock(Block16O* block)
    {
        return (NodeAllocator*)block;
    }

    internal static unsafe NodeAllocator* ToNodeAllocatorFromBlockB(Block16O* block)
    {
        return (NodeAllocator*)block;
    }

    /// <summary>
    /// These nodes are also 24 bytes, so the byte size and overflow check come from
    /// GetMaxLicenseCount.
    /// </summary>
    internal static unsafe NodeIterator* AllocateNodeIterators(NodeAllocator* allocator, ulong count)
    {
        return (NodeIterator*)AllocateRawChecked(GetMaxLicenseCount(count));
    }

    internal static unsafe NodeAllocator* IdentityNodeAllocator(NodeAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe AllocPointer* ToAllocPointerFromBlock(Block16P* block)
    {
        return (AllocPointer*)block;
    }

    /// <summary>
    /// Has an empty body; the node is neither destroyed nor freed here.
    /// </summary>
    internal static unsafe void NoOpFeatureListDataNode(std.FeatureItemListData* list, NodeLink* ptr)
    {
    }

    /// <summary>
    /// Same 24-byte sizing and checks as AllocateNodeIterators. A zero count returns null.
    /// </summary>
    internal static unsafe NodeLink* AllocateNodeLinks(AllocPointer* allocator, ulong count)
    {
        return (NodeLink*)AllocateRawChecked(GetMaxLicenseCount(count));
    }
}
