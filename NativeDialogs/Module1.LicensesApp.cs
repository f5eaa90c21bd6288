internal partial class Module1
{
    internal static unsafe std.AllocPointer* PassThroughPointer(std.AllocPointer* pointer) => pointer;

    internal static unsafe ulong MaxCountForSource(std.MaxCountSource* source) => 768614336404564650UL;

    internal static unsafe std.AllocPointer* CastToAllocPointer(std.AllocSource* source) => (std.AllocPointer*)source;

    internal static unsafe ulong MaxCountForAllocSource(std.AllocSource* source) => 768614336404564650UL;

    /// <summary>
    /// Exchanges one slot's value for another's: the value in _New_val is stored into _Val and the
    /// old value from _Val is returned. _New_val keeps its value, so with *_Val = A and *_New_val =
    /// B, both slots hold B afterwards and A is returned.
    /// </summary>
    internal static unsafe std.ListNode* SwapListNodePointer(std.ListNode** _Val, std.ListNode** _New_val)
    {
        // The old value is read before the store on the next line, because the store overwrites
        // the only copy of it.
        var previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }

    /// <summary>
    /// Empty body, so no memory is freed. The node the slot points to stays where it is, and so
    /// does the slot.
    /// </summary>
    internal static unsafe void ReleaseListNodePointer(std.ListNode** _Obj) {}

    internal static unsafe ConfigureServerDetails** ReturnServerDetailsPointer(ConfigureServerDetails** _Val) => _Val;

    /// <summary>
    /// Only the pointer value is copied, so both slots then refer to the same
    /// ConfigureServerDetails object. Nothing is allocated or constructed.
    /// </summary>
    internal static unsafe void CopyServerDetailsPointer(std.NodeAllocator* allocator, ConfigureServerDetails** _Ptr, ConfigureServerDetails** source)
    {
        *_Ptr = *source;
    }

    internal static unsafe std.ListHead* ReturnListHead(std.ListHead* _Arg) => _Arg;

    /// <summary>
    /// Same exchange pattern as SwapListNodePointer, with NodeIterator pointers. The previous value
    /// of _Val is returned and _New_val is not cleared.
    /// </summary>
    internal static unsafe std.NodeIterator* SwapNodeIteratorPointer(std.NodeIterator** _Val, std.NodeIterator** _New_val)
    {
        var previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }

    /// <summary>
    /// hrb receives the container, the list data and that list data's own head node as its third
    /// argument, so the head is read here at call time.
    /// </summary>
    internal static unsafe void AppendListData(std.ListContainer* container, std.ListData* _List_data) => hrb(container, _List_data, _List_data->_Myhead);

    internal static unsafe FeatureItem** ReturnFeatureItemPointer(FeatureItem** _Val) => _Val;

    /// <summary>
    /// Copies the FeatureItem pointer into _Ptr. Both slots then share one FeatureItem, and nothing
    /// is allocated.
    /// </summary>
    internal static unsafe void CopyFeatureItemPointer(std.AllocPointer* allocator, FeatureItem** _Ptr, FeatureItem** source)
    {
        *_Ptr = *source;
    }

    /// <summary>
    /// Plain pointer assignment from source into _Obj. The pointed-to NodeLink is neither copied
    /// nor touched.
    /// </summary>
    internal static unsafe void AssignNodeLink(std.NodeLink** _Obj, std.NodeLink** source)
    {
        *_Obj = *source;
    }

    internal static unsafe std.NodeIterator** ReturnNodeIteratorPointer(std.NodeIterator** _Val) => _Val;

    internal static unsafe std.NodeIterator** ReturnNodeIteratorArg(std.NodeIterator** _Arg) => _Arg;

    /// <summary>
    /// Returns the destination slot itself, so the result can be passed straight on to another
    /// call. The source slot keeps its value.
    /// </summary>
    internal static unsafe std.NodeIterator** AssignNodeIteratorPointer(std.NodeIterator** _Location, std.NodeIterator** source)
    {
        *_Location = *source;
        return _Location;
    }

    /// <summary>
    /// Frees exactly one 24-byte iterator block. This is the per-element size that
    /// FreeNodeIteratorArray multiplies by.
    /// </summary>
    internal static unsafe void FreeNodeIteratorBlock(std.NodeAllocator* _Al, std.NodeIterator* _Ptr) => Deallocate(_Ptr, 24UL);

    /// <summary>
    /// Empty body, so releasing the slot leaves the iterator memory it points to in place.
    /// </summary>
    internal static unsafe void ReleaseNodeIteratorPointer(std.NodeIterator** _Obj) {}

    internal static unsafe std.NodeLink** ReturnNodeLinkPointer(std.NodeLink** _Val) => _Val;

    internal static unsafe std.NodeLink** ReturnNodeLinkArg(std.NodeLink** _Arg) => _Arg;

    /// <summary>
    /// Stores *source into _Location and returns _Location for chaining, the same as
    /// AssignNodeIteratorPointer but for NodeLink slots.
    /// </summary>
    internal static unsafe std.NodeLink** AssignNodeLinkReturn(std.NodeLink** _Location, std.NodeLink** source)
    {
        *_Location = *source;
        return _Location;
    }

    internal static unsafe void ReleaseNodeLinkPointer(std.NodeLink** _Obj) {}

    /// <summary>
    /// Empty body, so the FeatureItem pointer in _Ptr stays valid and no memory is freed.
    /// </summary>
    internal static unsafe void NoOpFeatureItemRelease(std.AllocPointer* allocator, FeatureItem** _Ptr) {}

    internal static unsafe void CopyNodeLinkPointer(std.NodeLink** _Obj, std.NodeLink** source)
    {
        *_Obj = *source;
    }

    /// <summary>
    /// Exchange: _Val receives *_New_val and the old *_Val is returned. With A in _Val and B in
    /// _New_val, the call returns A and leaves B in both.
    /// </summary>
    internal static unsafe std.NodeLink* SwapNodeLinkPointer(std.NodeLink** _Val, std.NodeLink** _New_val)
    {
        var previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }

    internal static unsafe void CopyNodeIteratorPointer(std.NodeIterator** _Obj, std.NodeIterator** source)
    {
        *_Obj = *source;
    }

    internal static unsafe void NoOpServerDetailsRelease(std.NodeAllocator* allocator, ConfigureServerDetails** _Ptr) {}

    /// <summary>
    /// The byte size is derived from the count at 72 bytes per list node, so 3 nodes release 216
    /// bytes. The count passed must be the one the block was obtained with, or a different size
    /// reaches Deallocate.
    /// </summary>
    internal static unsafe void FreeListNodeBlock(std.NodeBuffer* _Al, std.ListNode* _Ptr, ulong _Count) => Deallocate(_Ptr, _Count * 72UL);

    /// <summary>
    /// This is the same limit AllocateServerNodes checks: the largest count whose size at 24 bytes
    /// per element still fits in 64 bits. The constant is the same for every allocator passed.
    /// </summary>
    internal static unsafe ulong MaxCountForNodeAllocator(std.NodeAllocator* allocator) => 768614336404564650UL;

    /// <summary>
    /// Frees an array of 24-byte iterators, so a count of 10 frees 240 bytes.
    /// </summary>
    internal static unsafe void FreeNodeIteratorArray(std.NodeAllocator* _Al, std.NodeIterator* _Ptr, ulong _Count) => Deallocate(_Ptr, _Count * 24UL);

    /// <summary>
    /// Reinterprets the block's address as an allocator pointer. No data is moved and the address
    /// is unchanged.
    /// </summary>
    internal static unsafe std.AllocPointer* CastToAllocPointerAlt(std.Block16P* block) => (std.AllocPointer*)block;

    /// <summary>
    /// Same 24-byte-element limit as MaxCountForNodeAllocator. It is returned for every allocator.
    /// </summary>
    internal static unsafe ulong MaxCountForAllocPointer(std.AllocPointer* allocator) => 768614336404564650UL;

    /// <summary>
    /// Releases _Count NodeLink entries of 24 bytes each, so 4 entries free 96 bytes.
    /// </summary>
    internal static unsafe void FreeNodeLinkArray(std.AllocPointer* _Al, std.NodeLink* _Ptr, ulong _Count) => Deallocate(_Ptr, _Count * 24UL);

    internal static unsafe std.PairHolder* ReturnPairHolder(std.PairHolder* _Val) => _Val;

    /// <summary>
    /// Stores the ConfigureServerDetails pointer and returns the destination slot, so a caller can
    /// keep using the slot it just filled.
    /// </summary>
    internal static unsafe ConfigureServerDetails** AssignServerDetailsReturn(ConfigureServerDetails** _Location, ConfigureServerDetails** source)
    {
        *_Location = *source;
        return _Location;
    }

    internal static unsafe FeatureItem** AssignFeatureItemReturn(FeatureItem** _Location, FeatureItem** source)
    {
        *_Location = *source;
        return _Location;
    }

    internal static unsafe std.NodeLink** ReturnNodeLinkArgAlt(std.NodeLink** _Arg) => _Arg;

    internal static unsafe std.NodeLink** AssignNodeLinkPointerReturn(std.NodeLink** _Location, std.NodeLink** source)
    {
        *_Location = *source;
        return _Location;
    }

    /// <summary>
    /// Empty body, so the FeatureItem the slot refers to is neither destroyed nor freed.
    /// </summary>
    internal static unsafe void ReleaseFeatureItemPointer(FeatureItem** _Location) {}

    internal static unsafe std.NodeLink** ReturnNodeLinkArgSecond(std.NodeLink** _Arg) => _Arg;

    internal static unsafe std.NodeLink** AssignNodeLinkArgReturn(std.NodeLink** _Location, std.NodeLink** source)
    {
        *_Location = *source;
        return _Location;
    }

    internal static unsafe std.NodeIterator** ReturnNodeIteratorArgAlt(std.NodeIterator** _Arg) => _Arg;

    internal static unsafe std.NodeIterator** AssignNodeIteratorReturn(std.NodeIterator** _Location, std.NodeIterator** source)
    {
        *_Location = *source;
        return _Location;
    }

    /// <summary>
    /// Empty body, so the slot's ConfigureServerDetails object is left alive.
    /// </summary>
    internal static unsafe void ReleaseServerDetailsPointer(ConfigureServerDetails** _Location) {}

    internal static unsafe void CopyNodeIteratorPointerAlt(std.NodeIterator** _Obj, std.NodeIterator** source)
    {
        *_Obj = *source;
    }

    /// <summary>
    /// Same exchange as SwapNodeIteratorPointer: the returned value is what _Val held before the
    /// store.
    /// </summary>
    internal static unsafe std.NodeIterator* SwapNodeIteratorReturn(std.NodeIterator** _Val, std.NodeIterator** _New_val)
    {
        var previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }

    /// <summary>
    /// Works like the other exchanges, except that the new value arrives through a void** and is
    /// reinterpreted as a NodeLink pointer. Whatever it addresses is taken to be a NodeLink.
    /// </summary>
    internal static unsafe std.NodeLink* SwapNodeLinkVoidPointer(std.NodeLink** _Val, void** _New_val)
    {
        // Read first, so the returned pointer is the one held before the reinterpreted value
        // overwrites it.
        var previous = *_Val;
        *_Val = (std.NodeLink*)*_New_val;
        return previous;
    }

    /// <summary>
    /// Same 72-bytes-per-node rule as FreeListNodeBlock, so a count of 1 frees 72 bytes.
    /// </summary>
    internal static unsafe void FreeListNodeBlockAlt(std.NodeBuffer* allocator, std.ListNode* _Ptr, ulong _Count) => Deallocate(_Ptr, _Count * 72UL);

    internal static unsafe void FreeNodeIteratorBlockAlt(std.NodeAllocator* allocator, std.NodeIterator* _Ptr, ulong _Count) => Deallocate(_Ptr, _Count * 24UL);

    /// <summary>
    /// 24 bytes per NodeLink, so _Count of 2 frees 48 bytes.
    /// </summary>
    internal static unsafe void FreeNodeLinkBlock(std.AllocPointer* allocator, std.NodeLink* _Ptr, ulong _Count) => Deallocate(_Ptr, _Count * 24UL);

    internal static unsafe std.NodeIterator** ReturnNodeIteratorArgThird(std.NodeIterator** _Arg) => _Arg;

    internal static unsafe std.NodeIterator** AssignNodeIteratorArgReturn(std.NodeIterator** _Location, std.NodeIterator** source)
    {
        *_Location = *source;
        return _Location;
    }

    /// <summary>
    /// Returns null for every iterator, so no container is ever reported for it.
    /// </summary>
    internal static unsafe std._Container_base0* NullContainerBase(std._Iterator_base0* iterator) => null;

    /// <summary>
    /// Forwards unchanged to MessageBoxW, the wide-character Win32 call, so the text and caption
    /// must be UTF-16 strings and the return is the Win32 button identifier.
    /// </summary>
    internal static unsafe int MessageBox(HWND__* hWnd, char* lpText, char* lpCaption, uint uType) => MessageBoxW(hWnd, lpText, lpCaption, uType);

    internal static unsafe int LoadBitmapResource(CBitmap* bitmap, uint nIDResource)
    {
        // Only the low 16 bits are kept, because Win32 integer resource identifiers are 16-bit
        // values; 70000 becomes 4464. That masked id is used both to find the module holding the
        // resource and to load it.
        long resourceId = nIDResource & 65535;
        // Whatever handle LoadBitmapW returns is handed to AttachGdiObject on the bitmap's
        // CGdiObject view, and AttachGdiObject's result is returned.
        return AttachGdiObject((CGdiObject*)bitmap, LoadBitmapW(AfxFindResourceHandle(resourceId, 2), resourceId));
    }

    /// <summary>
    /// _time64 returns the seconds elapsed since 1970 UTC and also writes that value into *_Time
    /// when _Time is not null.
    /// </summary>
    internal static unsafe long GetUnixTime(long* _Time) => _time64(_Time);

    internal static unsafe void* AllocateRawBuffer(ulong nSize) => @new(nSize);

    internal static unsafe void RefreshWindowMenu(CWnd* window, CMenu* pMenu) => kqq(window);

    /// <summary>
    /// The mask 3 combines the text and image flags of the Win32 list-view item. State, state mask
    /// and item data are passed as 0, so only the text and image index are set.
    /// </summary>
    internal static unsafe int InsertListItem(CListCtrl* listCtrl, int nItem, char* lpszItem, int nImage) => InsertItem(listCtrl, 3, nItem, lpszItem, 0, 0, nImage, 0L);

    /// <summary>
    /// Returns the MFC string manager that CStringW instances draw their buffers from.
    /// </summary>
    internal static unsafe ATL.IAtlStringMgr* GetStringManager() => AfxGetStringManager();

    /// <summary>
    /// The message map returned does not depend on which dialog is passed; every instance gets the
    /// same map.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetProxyDlgMessageMap(CInternetProxyDlg* dialog) => GetProxyDlgThisMessageMap();

    internal static unsafe int HandleProxyDlgHelp(CInternetProxyDlg* dialog, tagHELPINFO* lpHelpInfo)
    {
        // The help request is handled by ShowProxyDlgHelp, and returning 1 reports it as handled so it is not
        // passed further.
        ShowProxyDlgHelp(dialog);
        return 1;
    }

    /// <summary>
    /// Like GetProxyDlgMessageMap, the result is the same for every dialog instance.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetLicenseConfigMessageMap(CLicenseConfigDlg* dialog) => GetLicenseConfigThisMessageMap();

    internal static unsafe void ResetModuleState(std.ModuleState* state) => hve(state);

    /// <summary>
    /// The head pointer field itself is reinterpreted as a ProfileInfo pointer, so the result is
    /// the head's address, not an element found by walking the list.
    /// </summary>
    internal static unsafe CLSProfile.ProfileInfo* GetProfileInfoFromSource(std.ProfileSource* _Location) => (CLSProfile.ProfileInfo*)_Location->_Myhead;

    /// <summary>
    /// Passes the profile source to hvf and nothing else.
    /// </summary>
    internal static unsafe void ReleaseProfileSource(std.ProfileSource* source) => hvf(source);

    internal static unsafe void ReleaseProfileBuffer(std.ProfileBuffer* buffer) => hvg(buffer);

    internal static unsafe CLSProfile.ProfileInfo* ReturnProfileInfoPointer(CLSProfile.ProfileInfo* _Ptr) => _Ptr;

    internal static unsafe void AssignProfileLink(std.ProfileLink** _Obj, std.ProfileLink** source)
    {
        *_Obj = *source;
    }

    internal static unsafe std.ProfileHolder* ReturnProfileHolder(std.ProfileHolder* holder) => holder;

    internal static unsafe std.ProfileRange* CastToProfileRange(std.ProfileSource* source) => (std.ProfileRange*)source;

    /// <summary>
    /// ProfileInfo entries are 24 bytes each, so 3 entries free 72 bytes.
    /// </summary>
    internal static unsafe void FreeProfileInfoArray(std.ProfileRange* range, CLSProfile.ProfileInfo* _Ptr, ulong _Count) => Deallocate(_Ptr, _Count * 24UL);

    internal static unsafe std.ProfileStore* CastToProfileStore(std.ProfileBuffer* buffer) => (std.ProfileStore*)buffer;

    /// <summary>
    /// Each CStringW element is 8 bytes, so a count of 4 frees 32 bytes.
    /// </summary>
    internal static unsafe void FreeStringArray(std.ProfileStore* store, ATL.CStringW* _Ptr, ulong _Count) => Deallocate(_Ptr, _Count * 8UL);

    internal static unsafe std.ProfileLink** ReturnProfileLinkArg(std.ProfileLink** _Arg) => _Arg;

    /// <summary>
    /// Copies the ProfileLink pointer and returns the destination slot for further use.
    /// </summary>
    internal static unsafe std.ProfileLink** AssignProfileLinkReturn(std.ProfileLink** _Location, std.ProfileLink** source)
    {
        *_Location = *source;
        return _Location;
    }

    internal static unsafe CLSProfile.ProfileInfo* ReturnProfileInfoArg(CLSProfile.ProfileInfo* _Ptr) => _Ptr;

    internal static unsafe ATL.CStringW* ReturnStringPointer(ATL.CStringW* _Ptr) => _Ptr;

    /// <summary>
    /// Only CStringDestructor runs on the element and no memory is freed, so the array storage
    /// holding it remains allocated.
    /// </summary>
    internal static unsafe void ReleaseStringInStore(std.ProfileStore* store, ATL.CStringW* _Ptr) => CStringDestructor(_Ptr);

    internal static unsafe std.ProfileRange* CastToProfileRangeAlt(std.Block24B* block) => (std.ProfileRange*)block;

    internal static unsafe std.ProfileStore* CastToProfileStoreAlt(std.Block24A* block) => (std.ProfileStore*)block;

    /// <summary>
    /// Destroys the string in place without releasing the 8-byte slot it occupies.
    /// </summary>
    internal static unsafe void ReleaseStringPointer(ATL.CStringW* _Location) => CStringDestructor(_Location);

    /// <summary>
    /// CStringDestructor always runs on the object; the memory itself is freed only when bit 0 of flags is set,
    /// so a caller passing 0 keeps the storage for reuse.
    /// </summary>
    internal static unsafe void* DeleteStringWithFlags(ATL.CStringW* value, uint flags)
    {
        CStringDestructor(value);
        // The 8 here is the size of one CStringW object handed back to delete.
        if ((flags & 1) != 0) delete(value, 8UL);
        // The same address comes back whether or not it was freed, so after a call with bit 0 set
        // it must not be dereferenced.
        return value;
    }

    internal static unsafe int GetTextMetrics(HDC__* hdc, tagTEXTMETRICW* lptm) => GetTextMetricsW(hdc, lptm);

    /// <summary>
    /// The handle is turned into its MFC wrapper by GdiObjectFromHandle, and that wrapper is cast
    /// to CFont. The handle is expected to be a font for that cast to hold.
    /// </summary>
    internal static unsafe CFont* WrapFontHandle(HFONT__* hFont) => (CFont*)GdiObjectFromHandle(hFont);

    /// <summary>
    /// Forwards to CreateDirectoryW, which returns nonzero on success. An existing directory or a
    /// missing parent path makes it fail.
    /// </summary>
    internal static unsafe int CreateDirectory(char* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes) => CreateDirectoryW(lpPathName, lpSecurityAttributes);

    internal static unsafe void RefreshWindowCommand(CWnd* window, uint nID, long lParam) => kqq(window);

    internal static unsafe CRuntimeClass* GetListControlRuntimeClass() => klu();

    /// <summary>
    /// The list control is cast to its CMFCListCtrl view before ktm is called on it.
    /// </summary>
    internal static unsafe void RefreshLicListControl(CLicListCtrl* listCtrl) => ktm((CMFCListCtrl*)listCtrl);

    internal static unsafe AFX_MSGMAP* GetDrillDownMessageMap(CLicenseDrillDownDlg* dialog) => GetDrillDownThisMessageMap();

    internal static unsafe void RefreshDrillDownDialog(CLicenseDrillDownDlg* dialog) => hxf(dialog);

    /// <summary>
    /// Equality is decided by the node pointer alone. InitTreeIterator stores only the node, so two
    /// iterators at the same node always compare equal.
    /// </summary>
    internal static unsafe bool IsSameTreeIterator(std.TreeIterator* _Left, std.TreeIterator* _Right) => _Left->_Mynode == _Right->_Mynode;

    /// <summary>
    /// Returns the address of the value stored inside the node, so writes through it change the
    /// element in place. The node pointer must be valid because it is not checked.
    /// </summary>
    internal static unsafe CLicenseClient* GetLicenseClientFromNodeRef(std.TreeNodeRef* _Location) => &_Location->_Mynode->_Myval;

    internal static unsafe std.TreeNodeRef* CopyTreeHeadToNodeRef(std.TreeHeadRef* _Other, std.TreeNodeRef* nodeRef)
    {
        // The reference is pointed at the container's head node rather than at any element.
        nodeRef->_Mynode = _Other->_Myhead;
        return nodeRef;
    }

    /// <summary>
    /// Delegates to FreeTreeHead, which frees the other nodes before the head block.
    /// </summary>
    internal static unsafe void ReleaseTreeHead(std.TreeHeadRef* head) => FreeTreeHead(head);

    internal static unsafe std.TreeNodeRef* InitTreeNodeRef(std.TreeNodeRef* nodeRef, std.TreeNodePtr* node, std.TreeList* list)
    {
        // Only the node pointer is stored, and the list argument is not recorded.
        nodeRef->_Mynode = node;
        return nodeRef;
    }

    /// <summary>
    /// Same address computation as GetLicenseClientFromNodeRef, through an iterator instead of a
    /// node reference.
    /// </summary>
    internal static unsafe CLicenseClient* GetLicenseClientFromIterator(std.TreeIterator* _Location) => &_Location->_Mynode->_Myval;

    internal static unsafe std.TreeIterator* InitTreeIterator(std.TreeIterator* iterator, std.TreeNodePtr* _Pnode, std.TreeList* _Plist)
    {
        // Only the node is recorded, which is why IsSameTreeIterator compares nodes alone.
        iterator->_Mynode = _Pnode;
        return iterator;
    }

    internal static unsafe void NoOpTreeList(std.TreeList* list) {}

    internal static unsafe std.TreeAllocator* CastToTreeAllocator(std.TreeHeadRef* head) => (std.TreeAllocator*)head;

    /// <summary>
    /// The nodes hanging off the head are released by FreeTreeNonHeadNodes first, while the head is still valid to
    /// walk from; only then is the 120-byte head block itself freed.
    /// </summary>
    internal static unsafe void FreeTreeHead(std.TreeHeadRef* head)
    {
        FreeTreeNonHeadNodes((std.TreeAllocator*)head, head->_Myhead);
        Deallocate(head->_Myhead, 120UL);
    }

    internal static unsafe void AssignTreeNodePointer(std.TreeNodePtr** _Obj, std.TreeNodePtr** source)
    {
        *_Obj = *source;
    }

    /// <summary>
    /// Frees one 120-byte tree node. This is the same per-node size AllocateTreeNodes multiplies
    /// by.
    /// </summary>
    internal static unsafe void FreeTreeNodeBlock(std.TreeAllocator* _Al, std.TreeNodePtr* _Ptr) => Deallocate(_Ptr, 120UL);

    internal static unsafe std.TreeAllocator* CastToTreeAllocatorAlt(std.Block16K* block) => (std.TreeAllocator*)block;

    internal static unsafe std.TreeNodePtr* AllocateTreeNodes(std.TreeAllocator* allocator, ulong _Count)
    {
        // The limit is the largest count whose byte size, count * 120, still fits in 64 bits; ThrowBadArrayNewLength
        // is called above it so the multiply below cannot wrap to a small size.
        if (_Count > 153722867280912930UL) ThrowBadArrayNewLength();
        // The size is 120 bytes per node: 34 nodes make 4080 bytes and go to @new, while 35 nodes
        // make 4200 bytes and go to AllocateLargeBlock.
        var byteCount = _Count * 120;
        void* block;
        // A zero count gives a null pointer without calling any allocator, so callers may get null
        // for an empty request.
        if (byteCount == 0) block = null;
        else if (byteCount >= 4096) block = AllocateLargeBlock(byteCount);
        else block = @new(byteCount);
        return (std.TreeNodePtr*)block;
    }

    internal static unsafe std.TreeAllocator* ReturnTreeAllocator(std.TreeAllocator* allocator) => allocator;

    internal static unsafe CLicenseClient* ReturnLicenseClient(CLicenseClient* _Val) => _Val;

    internal static unsafe std.TreeNodePtr** ReturnTreeNodePointer(std.TreeNodePtr** _Val) => _Val;

    internal static unsafe std.TreeNodePtr** ReturnTreeNodePointerArg(std.TreeNodePtr** _Arg) => _Arg;

    internal static unsafe std.TreeNodePtr** AssignTreeNodePointerReturn(std.TreeNodePtr** _Location, std.TreeNodePtr** source)
    {
        *_Location = *source;
        return _Location;
    }

    internal static unsafe void ReleaseTreeNodePointer(std.TreeNodePtr** _Obj) {}

    /// <summary>
    /// Despite the count-style name it returns a byte size. It applies the same limit check as
    /// AllocateTreeNodes and then multiplies by 120, so 3 gives 360.
    /// </summary>
    internal static ulong MaxCountForTreeNodes(ulong _Count)
    {
        if (_Count > 153722867280912930UL) ThrowBadArrayNewLength();
        return _Count * 120;
    }

    /// <summary>
    /// Frees _Count tree nodes at 120 bytes each, so 2 nodes free 240 bytes. This matches
    /// AllocateTreeNodes' size for the same count.
    /// </summary>
    internal static unsafe void FreeTreeNodeArray(std.TreeAllocator* _Al, std.TreeNodePtr* _Ptr, ulong _Count) => Deallocate(_Ptr, _Count * 120UL);

    internal static unsafe void FreeTreeNodeArrayAlt(std.TreeAllocator* allocator, std.TreeNodePtr* _Ptr, ulong _Count) => Deallocate(_Ptr, _Count * 120UL);

    /// <summary>
    /// Returns null for every row, column and state, so no cell is given a font handle here.
    /// </summary>
    internal static unsafe HFONT__* GetNullFontHandle(CMFCListCtrl* listCtrl, int row, int column, uint state) => null;

    /// <summary>
    /// The same address is passed to hzr both as the allocator view and as the buffer view of the
    /// source.
    /// </summary>
    internal static unsafe void InitResultPair(std.ResultSource* source) => hzr((std.ResultAllocator*)source, (std.ResultBuffer*)source);

    internal static unsafe void InitResultHolder(std.ResultHolder* holder) => hzr((std.ResultAllocator*)holder, (std.ResultBuffer*)holder);

    internal static unsafe std.ResultAllocator* CastToResultAllocator(std.ResultHolder* holder) => (std.ResultAllocator*)holder;

    internal static unsafe std.ResultBuffer* CastToResultBuffer(std.ResultHolder* holder) => (std.ResultBuffer*)holder;

    /// <summary>
    /// Frees one 72-byte result node. This is the per-node size AllocateResultNodes uses.
    /// </summary>
    internal static unsafe void FreeResultNodeBlock(std.ResultBuffer* _Al, std.ResultNodePtr* _Ptr) => Deallocate(_Ptr, 72UL);

    internal static unsafe CLicenseOption* ReturnLicenseOptionArg(CLicenseOption* _Arg) => _Arg;

    internal static unsafe std.ResultPair* AssignResultPairOption(std.ResultPair* pair, CLicenseOption* option)
    {
        // Stores the option's address, not a copy, so the pair refers to the caller's
        // CLicenseOption and sees later changes to it.
        pair->_Mynode = option;
        return pair;
    }

    internal static unsafe std.ResultPairRef* ReturnResultPairRef(std.ResultPairRef* pairRef) => pairRef;

    internal static unsafe std.ResultAllocator* ReturnResultAllocator(std.ResultAllocator* _Val) => _Val;

    internal static unsafe std.ResultBuffer* CastToResultBufferAlt(std.Block16W* block) => (std.ResultBuffer*)block;

    /// <summary>
    /// The head node comes from AllocateResultHeadNode and is stored into the holder, so the holder owns it from here
    /// on.
    /// </summary>
    internal static unsafe void AssignResultHolderNode(std.ResultHolder* holder)
    {
        holder->_Myhead = AllocateResultHeadNode((std.ResultBuffer*)holder);
    }

    internal static unsafe std.ResultNodePtr* SwapResultNodePointer(std.ResultNodePtr** _Val, std.ResultNodePtr** _New_val)
    {
        var previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }

    internal static unsafe void ReleaseResultNodePointer(std.ResultNodePtr** _Obj) {}

    /// <summary>
    /// Reinterprets the stored value's address as a CLicenseOption pointer without moving data.
    /// </summary>
    internal static unsafe CLicenseOption* CastToLicenseOption(std.ResultValue* _Val) => (CLicenseOption*)_Val;

    internal static unsafe std.ResultPair* AssignResultPairOptionAlt(std.ResultPair* pair, CLicenseOption* _This_arg)
    {
        // Same effect as AssignResultPairOption: the pair's _Mynode receives the option pointer.
        pair->_Mynode = _This_arg;
        return pair;
    }

    internal static unsafe std.ResultValue* ReturnResultValue(std.ResultValue* _Val) => _Val;

    internal static unsafe std.piecewise_construct_t* ReturnPiecewiseArg(std.piecewise_construct_t* _Arg) => _Arg;

    internal static unsafe std.ResultPair* ReturnResultPairArg(std.ResultPair* _Arg) => _Arg;

    internal static unsafe std.ResultPairRef* ReturnResultPairRefArg(std.ResultPairRef* _Arg) => _Arg;

    internal static unsafe void CopyResultNodePointer(std.ResultNodePtr** _Obj, std.ResultNodePtr** source)
    {
        *_Obj = *source;
    }

    internal static unsafe std.ResultNodePtr** ReturnResultNodePointerArg(std.ResultNodePtr** _Arg) => _Arg;

    internal static unsafe bool* ReturnBoolPointerArg(bool* _Arg) => _Arg;

    internal static unsafe std.ResultNodePtr** ReturnResultNodePointerSecond(std.ResultNodePtr** _Arg) => _Arg;

    internal static unsafe std._Zero_then_variadic_args_t* ReturnZeroVariadicArg(std._Zero_then_variadic_args_t* _Arg) => _Arg;

    internal static unsafe std.ResultBuilder* ReturnResultBuilderArg(std.ResultBuilder* _Arg) => _Arg;

    /// <summary>
    /// Exchange where the new value comes through a void** and is reinterpreted as a ResultNodePtr.
    /// The previous node pointer is returned.
    /// </summary>
    internal static unsafe std.ResultNodePtr* SwapResultNodeVoidPointer(std.ResultNodePtr** _Val, void** _New_val)
    {
        var previous = *_Val;
        *_Val = (std.ResultNodePtr*)*_New_val;
        return previous;
    }

    /// <summary>
    /// Result nodes are 72 bytes each, so 5 nodes free 360 bytes.
    /// </summary>
    internal static unsafe void FreeResultNodeArray(std.ResultBuffer* _Al, std.ResultNodePtr* _Ptr, ulong _Count) => Deallocate(_Ptr, _Count * 72UL);

    internal static unsafe std.ResultAllocator* CastToResultAllocatorAlt(std.ResultHolder* holder) => (std.ResultAllocator*)holder;

    internal static unsafe std.ResultBuilder* CastToResultBuilder(std.ResultHolder* holder) => (std.ResultBuilder*)holder;

    /// <summary>
    /// This is the largest count whose size at 72 bytes per node fits in 64 bits, the same limit
    /// AllocateResultNodes checks. It is returned for every holder.
    /// </summary>
    internal static unsafe ulong MaxCountForResultHolder(std.ResultHolder* holder) => 256204778801521550UL;

    /// <summary>
    /// The two options go to knx, and its boolean result is returned as the comparison outcome.
    /// </summary>
    internal static unsafe bool CompareLicenseOptions(std.ResultBuilder* builder, CLicenseOption* _Left, CLicenseOption* _Right) => knx(_Left, _Right);

    /// <summary>
    /// The tag value only selects this overload. The effect is the same pointer store as
    /// AssignResultPairOption.
    /// </summary>
    internal static unsafe std.ResultPair* AssignResultPairExact(std.ResultPair* pair, std._Exact_args_t tag, CLicenseOption* _This_arg)
    {
        pair->_Mynode = _This_arg;
        return pair;
    }

    internal static unsafe std.ResultNodePtr** ReturnResultNodePointerThird(std.ResultNodePtr** _Val) => _Val;

    internal static unsafe std.ResultNodePtr** ReturnResultNodePointerFourth(std.ResultNodePtr** _Arg) => _Arg;

    internal static unsafe std.ResultNodePtr** AssignResultNodePointerReturn(std.ResultNodePtr** _Location, std.ResultNodePtr** source)
    {
        *_Location = *source;
        return _Location;
    }

    internal static unsafe void CopyResultNodePointerAlt(std.ResultNodePtr** _Obj, std.ResultNodePtr** source)
    {
        *_Obj = *source;
    }

    internal static unsafe std.ResultAllocator* ReturnResultAllocatorAlt(std.ResultAllocator* _Val) => _Val;

    internal static unsafe std.ResultBuilder* CastToResultBuilderAlt(std.ResultCast* source) => (std.ResultBuilder*)source;

    /// <summary>
    /// Same 72-byte limit as MaxCountForResultHolder, returned for every buffer.
    /// </summary>
    internal static unsafe ulong MaxCountForResultBuffer(std.ResultBuffer* buffer) => 256204778801521550UL;

    internal static unsafe std.ResultNodePtr* AllocateResultNodes(std.ResultBuffer* buffer, ulong _Count)
    {
        // The limit is the largest count for which count * 72 fits in 64 bits; above it ThrowBadArrayNewLength is
        // called before any multiply, so an oversized request cannot turn into a short buffer.
        if (_Count > 256204778801521550UL) ThrowBadArrayNewLength();
        // With 72-byte nodes, 56 nodes make 4032 bytes and use @new, while 57 nodes make 4104
        // bytes and use AllocateLargeBlock.
        var byteCount = _Count * 72;
        void* block;
        // A zero count yields null, so an empty request allocates nothing.
        if (byteCount == 0) block = null;
        else if (byteCount >= 4096) block = AllocateLargeBlock(byteCount);
        else block = @new(byteCount);
        return (std.ResultNodePtr*)block;
    }

    internal static unsafe void FreeResultNodeArrayAlt(std.ResultBuffer* buffer, std.ResultNodePtr* _Ptr, ulong _Count) => Deallocate(_Ptr, _Count * 72UL);

    internal static unsafe std.ResultBuffer* ReturnResultBuffer(std.ResultBuffer* buffer) => buffer;

    internal static unsafe std.ResultBuffer* CastToResultBufferBase(std.ResultHolder* holder) => (std.ResultBuffer*)holder;

    internal static unsafe std.ResultPairRef* ReturnResultPairExact(std.ResultPairRef* pairRef, std._Exact_args_t tag) => pairRef;

    internal static unsafe std.ResultArgHolder* AssignResultArgOption(std.ResultArgHolder* holder, CLicenseOption* _Arg)
    {
        // Records the option pointer in the holder and returns the holder, so the call can be used
        // inline.
        holder->_Mynode = _Arg;
        return holder;
    }

    internal static unsafe std.ResultNodePtr** AssignResultNodePointer(std.ResultNodePtr** _Location, std.ResultNodePtr** source)
    {
        *_Location = *source;
        return _Location;
    }

    /// <summary>
    /// Returns bytes, not a count. After the 72-byte limit check, 5 nodes give 360.
    /// </summary>
    internal static ulong MaxCountForResultNodes(ulong _Count)
    {
        if (_Count > 256204778801521550UL) ThrowBadArrayNewLength();
        return _Count * 72;
    }

    internal static unsafe std.ResultBuffer* CastToResultBufferAltTwo(std.Block16W* block) => (std.ResultBuffer*)block;

    /// <summary>
    /// Returns the pointer stored by the AssignResultPairOption variants. It is not copied or
    /// checked.
    /// </summary>
    internal static unsafe CLicenseOption* GetLicenseOptionFromPair(std.ResultPair* _Tuple) => _Tuple->_Mynode;

    internal static unsafe std.ResultPair* ReturnResultPairArgAlt(std.ResultPair* _Arg) => _Arg;

    internal static unsafe std.ResultPairRef* ReturnResultPairRefSame(std.ResultPairRef* pairRef, std.ResultPairRef* other) => pairRef;

    internal static unsafe CRuntimeClass* GetLicenseOptionRuntimeClass() => ktq();

    internal static unsafe AFX_MSGMAP* GetFeatureListMessageMap(CFeatureListCtrl* listCtrl) => GetFeatureListThisMessageMap();

    internal static unsafe void NoOpFeatureListData(std.FeatureItemListData* value) {}

    internal static unsafe void LoadLicenseManagerMenu(CLicenseManagerMenu* menu)
    {
        // Menu 1504 is located, loaded and attached to the menu object before iet runs, so iet
        // works on a menu that already holds the loaded handle.
        AttachMenu((CMenu*)menu, LoadMenuW(AfxFindResourceHandle(1504, 4), 1504));
        iet(menu);
    }

    internal static unsafe int LoadMenuResource(CMenu* menu, uint nIDResource)
    {
        // Keeps only the low 16 bits of the id, as LoadBitmapResource does, so 70000 becomes 4464.
        // That value is then used for both the module lookup and the load.
        long resourceId = nIDResource & 65535;
        return AttachMenu(menu, LoadMenuW(AfxFindResourceHandle(resourceId, 4), resourceId));
    }

    internal static unsafe CObject* CreateLicensesApp()
    {
        // The 376-byte block holds the CLicensesApp. When @new returns null the constructor is
        // skipped and null is returned.
        var app = (CLicensesApp*)@new(376);
        bool constructed = false;
        CLicensesApp* result;
        try
        {
            result = app != null ? CLicensesAppConstructor(app) : null;
            // Set only after CLicensesAppConstructor returns, so the finally block frees memory only on the exception
            // path.
            constructed = true;
        }
        finally
        {
            // ___CxxCallUnwindDelDtor uses DeleteMemory to give back the raw block when the
            // constructor throws, and the exception then carries on outward.
            if (!constructed) ___CxxCallUnwindDelDtor(&DeleteMemory, app);
        }
        // The constructed object is handed back through its CObject view.
        return (CObject*)result;
    }

    internal static unsafe CRuntimeClass* GetLicensesAppRuntimeClass() => kuk();

    internal static unsafe AFX_MSGMAP* GetLicensesAppMessageMap(CLicensesApp* app) => GetLicensesAppThisMessageMap();

    /// <summary>
    /// The shared mutex is reinterpreted as a LicMutex before kun is called on it.
    /// </summary>
    internal static unsafe void ReleaseSharedMutex(LicSharedMutex* mutex) => kun((LicMutex*)mutex);

    /// <summary>
    /// The value 5000 is returned for every app.
    /// </summary>
    internal static unsafe uint GetAppTimeoutMs(CWinApp* app) => 5000;

    internal static unsafe void* GetAppNullHandle(CWinApp* app) => null;

    internal static unsafe uint GetAppZeroFlags(CWinApp* app) => 0;

    internal static unsafe CRuntimeClass* GetInstActivateRuntimeClass() => kut();

    internal static unsafe AFX_MSGMAP* GetInstActivateMessageMap(CLicInstActivate* dialog) => GetInstActivateThisMessageMap();

    /// <summary>
    /// Reinterprets the feature info as its leading CStringW, the same layout assumption
    /// DeleteFeatureInfoWithFlags relies on.
    /// </summary>
    internal static unsafe ATL.CStringW* CastToStringFromFeatureInfo(ServercodeFeatureInfo* info) => (ATL.CStringW*)info;

    internal static unsafe CRuntimeClass* GetFeatureInfoRuntimeClass() => kvs();

    /// <summary>
    /// Same flag rule as DeleteStringWithFlags: CStringDestructor always runs, and the 3544-byte block is freed only
    /// when bit 0 is set.
    /// </summary>
    internal static unsafe void* DeleteFeatureInfoWithFlags(ServercodeFeatureInfo* info, uint flags)
    {
        // The feature info is torn down through its CStringW base, which the cast relies on sitting at
        // the start of the object.
        CStringDestructor((ATL.CStringW*)info);
        if ((flags & 1) != 0) delete(info, 3544UL);
        return info;
    }

    /// <summary>
    /// Runs only the CStringW teardown. The 3544-byte block stays allocated, unlike
    /// DeleteFeatureInfoWithFlags with bit 0 set.
    /// </summary>
    internal static unsafe void ReleaseFeatureInfo(ServercodeFeatureInfo* info) => CStringDestructor((ATL.CStringW*)info);

    internal static unsafe AFX_MSGMAP* GetInstallDlgMessageMap(CLicInstallDlg* dialog) => GetInstallDlgThisMessageMap();

    /// <summary>
    /// The install functor is reinterpreted as a ReadServerDetailsFunctor for ihl.
    /// </summary>
    internal static unsafe void ReleaseInstallFunctor(InstallServerDetailsFunctor* functor) => ihl((ReadServerDetailsFunctor*)functor);

    internal static unsafe void ReleaseInstallSource(std.InstallSource* source) => ijg((std.InstallAllocator*)source);

    /// <summary>
    /// The holder's address is passed to ijo both as the node-pointer view and as the buffer view.
    /// </summary>
    internal static unsafe void ReleaseInstallHolder(std.InstallHolder* holder) => ijo((std.InstallNodePtr*)holder, (std.InstallBuffer*)holder);

    internal static unsafe void RefreshInstallDialog(CLicInstallDlg* dialog)
    {
        // ihu runs on the dialog first, and only then is kqq called on the same object through its
        // CWnd view.
        ihu(dialog);
        kqq((CWnd*)dialog);
    }

    /// <summary>
    /// The untyped caller is taken to be a CLicInstallDlg, and iif receives true for it.
    /// InstallCallbackDisable is the same call with false.
    /// </summary>
    internal static unsafe void InstallCallbackEnable(void* caller) => iif((CLicInstallDlg*)caller, true);

    internal static unsafe void InstallCallbackDisable(void* caller) => iif((CLicInstallDlg*)caller, false);

    /// <summary>
    /// Returns false for every functor.
    /// </summary>
    internal static unsafe bool IsInstallFunctorDone(InstallServerDetailsFunctor* functor) => false;

    /// <summary>
    /// As with tree iterators, only the node pointers are compared.
    /// </summary>
    internal static unsafe bool IsSameServerIterator(std.ServerIterator* _Left, std.ServerIterator* _Right) => _Left->_Mynode == _Right->_Mynode;

    /// <summary>
    /// Returns the address of the pointer slot inside the node, so writing through it changes which
    /// ServercodeFeatureInfo the element refers to.
    /// </summary>
    internal static unsafe ServercodeFeatureInfo** GetServerInfoFromIterator(std.ServerIterator* _Location) => &_Location->_Mynode->_Myval;

    internal static unsafe ServercodeFeatureInfo** GetServerInfoFromIteratorAlt(std.ServerIteratorAlt* _Location) => &_Location->_Mynode->_Myval;

    internal static unsafe ServercodeFeatureInfo** GetServerInfoFromIteratorRef(std.ServerIteratorRef* _Location) => &_Location->_Mynode->_Myval;

    internal static unsafe std.ServerIterator* CopyServerHeadToIterator(std.ServerHeadRef* head, std.ServerIterator* iterator)
    {
        // Starts the iterator at the list's head node.
        iterator->_Mynode = head->_Myhead;
        return iterator;
    }

    internal static unsafe std.ServerIteratorAlt* CopyServerHeadToIteratorAlt(std.ServerHeadRef* head, std.ServerIteratorAlt* iterator)
    {
        iterator->_Mynode = head->_Myhead;
        return iterator;
    }

    internal static unsafe void ReleaseServerHeadRef(std.ServerHeadRef* head) => iju(head);

    /// <summary>
    /// The head node is passed to EmplaceServerFeatureInfo as the insertion position, together with
    /// the slot holding the value.
    /// </summary>
    internal static unsafe void InsertServerFeatureInfo(std.ServerHeadRef* head, ServercodeFeatureInfo** _Val) => EmplaceServerFeatureInfo(head, head->_Myhead, _Val);

    /// <summary>
    /// Same ijo call as ReleaseInstallHolder, viewing the server holder's address as both node
    /// pointer and buffer.
    /// </summary>
    internal static unsafe void ReleaseServerHolder(std.ServerHolder* holder) => ijo((std.InstallNodePtr*)holder, (std.InstallBuffer*)holder);

    internal static unsafe std.ServerIteratorAlt* InitServerIteratorAlt(std.ServerIteratorAlt* iterator, std.ServerNodePtr* node, std.ServerList* list)
    {
        // Stores the node only, so comparisons and value lookups depend on it alone.
        iterator->_Mynode = node;
        return iterator;
    }

    internal static unsafe std.ServerIteratorRef* InitServerIteratorRef(std.ServerIteratorRef* iterator, std.ServerNodePtr* node, std.ServerList* list)
    {
        iterator->_Mynode = node;
        return iterator;
    }

    internal static unsafe std.ServerList* ReturnServerList(std.ServerList* _Val) => _Val;

    internal static unsafe ServercodeFeatureInfo** ReturnFeatureInfoPointerArg(ServercodeFeatureInfo** _Arg) => _Arg;

    internal static unsafe std.ServerIterator* InitServerIterator(std.ServerIterator* iterator, std.ServerNodePtr* _Pnode, std.ServerList* _Plist)
    {
        iterator->_Mynode = _Pnode;
        return iterator;
    }

    internal static unsafe void NoOpServerList(std.ServerList* list) {}

    internal static unsafe std.ServerAllocator* CastToServerAllocator(std.ServerHeadRef* head) => (std.ServerAllocator*)head;

    internal static unsafe std.InstallNodePtr* CastToInstallNodePtr(std.ServerHolder* holder) => (std.InstallNodePtr*)holder;

    internal static unsafe std.InstallBuffer* CastToInstallBuffer(std.ServerHolder* holder) => (std.InstallBuffer*)holder;

    internal static unsafe std.ServerValueAlloc* CastToServerValueAlloc(std.InstallAllocator* allocator) => (std.ServerValueAlloc*)allocator;

    internal static unsafe std.ServerNodeAlloc* CastToServerNodeAlloc(std.InstallAllocator* allocator) => (std.ServerNodeAlloc*)allocator;

    /// <summary>
    /// Frees one 24-byte server node. This is the per-node size AllocateServerNodes uses.
    /// </summary>
    internal static unsafe void FreeServerNodeBlock(std.ServerAllocator* _Al, std.ServerNodePtr* _Ptr) => Deallocate(_Ptr, 24UL);

    internal static unsafe ServercodeFeatureInfo** ReturnFeatureInfoPointerSecond(ServercodeFeatureInfo** _Arg) => _Arg;

    /// <summary>
    /// Frees a single slot block with its size fixed at 80 bytes.
    /// </summary>
    internal static unsafe void FreeServerSlotBlock(std.InstallBuffer* _Al, std.ServerSlotPtr* _Ptr) => Deallocate(_Ptr, 80UL);

    /// <summary>
    /// Frees a single node-allocation block with its size fixed at 104 bytes.
    /// </summary>
    internal static unsafe void FreeServerNodeAllocBlock(std.ServerNodeAlloc* _Al, std.ServerSlotAlloc* _Ptr) => Deallocate(_Ptr, 104UL);

    internal static unsafe void CopyServerNodePointer(std.ServerNodePtr** _Obj, std.ServerNodePtr** source)
    {
        *_Obj = *source;
    }

    internal static unsafe void FreeServerNodeBlockAlt(std.ServerAllocator* _Al, std.ServerNodePtr* _Ptr) => Deallocate(_Ptr, 24UL);

    internal static unsafe std.InstallNodePtr* ReturnInstallNodePtr(std.InstallNodePtr* _Val) => _Val;

    internal static unsafe std.ServerValueAlloc* ReturnServerValueAlloc(std.ServerValueAlloc* _Val) => _Val;

    internal static unsafe std.ServerAllocator* CastToServerAllocatorAlt(std.Block16Q* block) => (std.ServerAllocator*)block;

    internal static unsafe std.ServerNodePtr* AllocateServerNodes(std.ServerAllocator* allocator, ulong _Count)
    {
        // The limit keeps count * 24 within 64 bits; larger counts reach ThrowBadArrayNewLength instead of wrapping.
        if (_Count > 768614336404564650UL) ThrowBadArrayNewLength();
        // Server nodes are 24 bytes each, so 171 nodes make 4104 bytes and take the AllocateLargeBlock path while
        // 170 nodes, 4080 bytes, use operator new.
        var byteCount = _Count * 24;
        void* block;
        // A zero count returns null without allocating.
        if (byteCount == 0) block = null;
        else if (byteCount >= 4096) block = AllocateLargeBlock(byteCount);
        else block = @new(byteCount);
        return (std.ServerNodePtr*)block;
    }

    internal static unsafe std.ServerAllocator* ReturnServerAllocator(std.ServerAllocator* allocator) => allocator;

    /// <summary>
    /// Same 24-byte-element limit AllocateServerNodes checks, returned for every head.
    /// </summary>
    internal static unsafe ulong MaxCountForServerHead(std.ServerHeadRef* head) => 768614336404564650UL;

    internal static unsafe std.InstallBuffer* CastToServerSlotAlloc(std.Block16V* block) => (std.InstallBuffer*)block;

    internal static unsafe std.ServerNodeAlloc* CastToServerTargetCast(std.Block16X* block) => (std.ServerNodeAlloc*)block;

    internal static unsafe ServercodeFeatureInfo** ReturnFeatureInfoPointerThird(ServercodeFeatureInfo** _Val) => _Val;

    internal static unsafe void NoOpServerFeatureRelease(std.ServerAllocator* allocator, ServercodeFeatureInfo** _Ptr) {}

    /// <summary>
    /// Copies the feature info pointer into _Ptr, so both slots then name the same
    /// ServercodeFeatureInfo.
    /// </summary>
    internal static unsafe void CopyServerFeaturePointer(std.ServerAllocator* allocator, ServercodeFeatureInfo** _Ptr, ServercodeFeatureInfo** source)
    {
        *_Ptr = *source;
    }

    /// <summary>
    /// Exchange: the old slot pointer is returned and _Val takes *_New_val, which itself is left
    /// unchanged.
    /// </summary>
    internal static unsafe std.ServerSlotPtr* SwapServerSlotPointer(std.ServerSlotPtr** _Val, std.ServerSlotPtr** _New_val)
    {
        var previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }

    internal static unsafe void ReleaseServerSlotPointer(std.ServerSlotPtr** _Obj) {}

    /// <summary>
    /// Same exchange for ServerSlotAlloc pointers.
    /// </summary>
    internal static unsafe std.ServerSlotAlloc* SwapServerAllocSlotPointer(std.ServerSlotAlloc** _Val, std.ServerSlotAlloc** _New_val)
    {
        var previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }

    /// <summary>
    /// Empty body, so the slot's target is not freed.
    /// </summary>
    internal static unsafe void ReleaseServerAllocSlotPointer(std.ServerSlotAlloc** _Obj) {}

    internal static unsafe std.ServerNodePtr** ReturnServerNodePointer(std.ServerNodePtr** _Val) => _Val;
}
