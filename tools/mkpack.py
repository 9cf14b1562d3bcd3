#!/usr/bin/env python3
"""Make the game's data pack and placeholder textures.

Writes, under the repo root (or under the folder given as the first argument):
  StreamingAssets/Bin/file.pkd  the pack FilePackManager reads: the 8 tables read by
      BinaryManager<T> (spuitinfo, bonsaiinfo, kodamainfo, iteminfo, generationrate,
      lightinfo, uv_anim, play), the two ASB scripts (uv_anim_script, play_script) and the
      spawn points GPD01..GPD09.
  Resources/texture/*.png  blank 4x4 white PNGs for every texture the code loads by name.

All values are plain placeholders chosen so the game runs and can be played through;
they are NOT the game's real data. Formats (little-endian, endian byte = 1):
  pack:  char id[16], i32 hsize, u8 align, u8 endian, i16 count; count x (utf-16 name[64],
         i32 offset from file start, i32 size)
  table: char id[16], i32 hsize, u8 align, u8 endian, i16 bnum(1); i32 body offset,
         i32 body size; records padded to a multiple of align (4), laid out as Marshal.SizeOf
  GPD:   "GPD ", u8 level, i32 n, n x (i32 gen_id, f32 x, y, z); world position is (-x, y, -z)
  ASB:   "ASB", u8 endian, i32 count, i32 offset[count], code (u8 cond, u8 op; op 0 = Return;
         the motion script plays the character's clip once, op 14, as each motion starts)
Standard library only.
"""
import os
import struct
import sys
import zlib

ALIGN = 4


def s(text, n):  # fixed ANSI string field
    return text.encode('ascii').ljust(n, b'\0')


def table(tag, fmt, rows):
    size = struct.calcsize(fmt)
    stride = (size + ALIGN - 1) // ALIGN * ALIGN
    body = b''.join(struct.pack(fmt, *r).ljust(stride, b'\0') for r in rows)
    return struct.pack('<16siBBhii', s(tag, 16), 24, ALIGN, 1, 1, 32, len(body)) + body


def asb(*scripts):  # one entry per script's code bytes
    at = 8 + 4 * len(scripts)
    offsets = []
    for code in scripts:
        offsets.append(at)
        at += len(code)
    return b'ASB\x01' + struct.pack('<i', len(scripts)) + b''.join(
        struct.pack('<i', o) for o in offsets) + b''.join(scripts)


RETURN = b'\0\0'                       # cond 0, op 0 Return
PLAY_ANIM = b'\0\x0e\0\0' + RETURN    # op 14 PlayAnimation: clip 0 of the character's clips, once


# spuitinfo.bin, SpuitInfo.BODY (98 B): id, UseKp, Name, Effect/InsectPest/Fall/Tank H:M:S,
# EscapeNum, UnlockId (0 = owned from the start), UnlockNotice. [0] is unused, 1..3 the sprays.
SPUIT = '<hh40s14B40s'
SPUIT_ROWS = [
    (0, 0, s('NONE', 40), 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, s('', 40)),
    (1, 1, s('SPRAY01', 40), 0, 1, 0, 0, 0, 30, 0, 0, 30, 8, 0, 0, 3, 0, s('', 40)),
    (2, 1, s('SPRAY02', 40), 0, 3, 0, 0, 0, 30, 0, 0, 30, 8, 0, 0, 3, 0, s('', 40)),
    (3, 1, s('SPRAY03', 40), 0, 15, 0, 0, 0, 30, 0, 0, 30, 8, 0, 0, 3, 0, s('', 40)),
]

# bonsaiinfo.bin, BonsaiInfo.BODY (56 B), index = level - 1.
# GalviroMax, GalviroTotalMax, InsectPestMax, InsectPestTotalMax, LookAtYMin/Max, ZoomIn/Out,
# galviro interval H:M:S (the n-th waits n times this), first pest H:M:S after the tree is
# full, pest interval H:M:S, UpDownMove/Rotate/Pinch/ZoomBar rates. Level 1 waits only 2 s for
# each, so that tests of spawns and pests on the first tree stay short. Level 4 waits 40 s, so
# the countdown still has time left after its ad skip takes off 10 s.
BONSAI = '<hBxhhhhffff9B3xffff'
BONSAI_ROWS = [
    (1, 1, 3, 3, 1, 1, 60.0, 160.0, 200.0, 362.0, 0, 0, 2, 0, 0, 2, 0, 0, 2, 0.5, 0.3, 0.5, 1.0),
    (2, 2, 3, 3, 1, 1, 60.0, 160.0, 200.0, 362.0, 0, 0, 15, 0, 0, 30, 0, 0, 20, 0.5, 0.3, 0.5, 1.0),
    (3, 3, 4, 4, 2, 2, 60.0, 160.0, 200.0, 362.0, 0, 0, 15, 0, 0, 30, 0, 0, 20, 0.5, 0.3, 0.5, 1.0),
    (4, 4, 4, 4, 2, 2, 60.0, 160.0, 200.0, 362.0, 0, 0, 40, 0, 0, 30, 0, 0, 20, 0.5, 0.3, 0.5, 1.0),
    (5, 5, 5, 5, 2, 2, 60.0, 160.0, 200.0, 362.0, 0, 0, 12, 0, 0, 30, 0, 0, 20, 0.5, 0.3, 0.5, 1.0),
    (6, 6, 5, 5, 2, 2, 60.0, 160.0, 200.0, 362.0, 0, 0, 12, 0, 0, 30, 0, 0, 20, 0.5, 0.3, 0.5, 1.0),
    (7, 7, 6, 6, 3, 3, 60.0, 160.0, 200.0, 362.0, 0, 0, 10, 0, 0, 30, 0, 0, 20, 0.5, 0.3, 0.5, 1.0),
    (8, 8, 6, 6, 3, 3, 60.0, 160.0, 200.0, 362.0, 0, 0, 10, 0, 0, 30, 0, 0, 20, 0.5, 0.3, 0.5, 1.0),
    (9, 9, 6, 6, 3, 3, 60.0, 160.0, 200.0, 362.0, 0, 0, 10, 0, 0, 30, 0, 0, 20, 0.5, 0.3, 0.5, 1.0),
]

# kodamainfo.bin, GalviroInfo.BODY (396 B), index = eCharaID (CharacterManager.cs). Per record:
# name, bonsai level it first spawns at (0: never), MoveType (0 ground/branch points, 2 branch,
# 3 hanging, 4 sky), BookNumber, WallPaperNo (caught all -> wallpaper n opens),
# WallPaperLv (all such Galviro at this level -> wallpaper 8 opens). Galviro 1 is alone in
# wallpaper 1's group, so the tutorial's catch opens it.
GALVIRO = [
    ('GALVIRO01', 1, 0, 1, 1, 2), ('GALVIRO02', 1, 0, 2, 2, 2), ('GALVIRO03', 1, 0, 3, 2, 2),
    ('GALVIRO04', 1, 0, 4, 2, 2), ('GALVIRO05', 9, 0, 5, 0, 0), ('GALVIRO06', 2, 0, 6, 2, 0),
    ('GALVIRO07', 2, 0, 7, 2, 0), ('GALVIRO08', 2, 0, 8, 2, 0), ('GALVIRO09', 3, 0, 9, 3, 0),
    ('GALVIRO10', 3, 3, 10, 3, 0), ('GALVIRO11', 3, 0, 11, 3, 0), ('GALVIRO12', 4, 0, 12, 4, 0),
    ('GALVIRO13', 4, 2, 13, 4, 0), ('GALVIRO14', 4, 0, 14, 4, 0), ('GALVIRO15', 5, 4, 15, 5, 0),
    ('GALVIRO16', 5, 0, 16, 5, 0), ('GALVIRO17', 5, 0, 17, 5, 0), ('GALVIRO18', 5, 0, 18, 5, 0),
    ('GALVIRO19', 6, 0, 19, 6, 0), ('GALVIRO20', 6, 3, 20, 6, 0), ('GALVIRO21', 6, 0, 21, 6, 0),
    ('GALVIRO22', 6, 0, 22, 6, 0), ('GALVIRO23', 7, 2, 23, 7, 0), ('GALVIRO24', 7, 0, 24, 7, 0),
    ('GALVIRO25', 7, 4, 25, 7, 0), ('GALVIRO26', 7, 0, 26, 7, 0), ('GALVIRO27', 8, 0, 27, 7, 0),
    ('GALVIRO28', 8, 0, 28, 7, 0), ('GALVIRO29', 8, 0, 29, 7, 0), ('GALVIRO30', 8, 0, 30, 7, 0),
    ('GALVIRO04B', 9, 0, 0, 0, 0), ('GALVIRO31', 9, 0, 0, 0, 0), ('GAICHU', 0, 0, 0, 0, 0),
]
KODAMA = '<hBBhhiiiiiiiiiiihhhhffffhhhhBBBBBBhhhh2xfff40s120s13BxhBB2xfff28hffffffffBB2x'
NOTES = (2, 1, 1, 0, 0, 0, 0,  2, 2, 1, 1, 0, 0, 0,  2, 2, 2, 1, 1, 0, 0,  2, 2, 2, 2, 1, 1, 1)
PEST_NOTES = (1, 2, 3, 5, 8, 10, 20) + (0,) * 21   # the pest's Note0..6 = points of each note


def kodama_row(i, name, level, move, book, wp_no, wp_lv):
    pest = name == 'GAICHU'
    return ((i + 1, move, 0, 0, 0, 0, 0,
             3, 6, 10,                   # NextLevelNum1..3: catches for Galviro level 1..3
             10, 20, 30, 50,             # GalviroPointAddNum0..3: first echo at each level
             0, 0, 0, 0, 0, 0,
             0.0, 0.0, 1.0, 0.0,         # WarpSec (0: no warp), fluct, Scale, fluct
             0, 0, 0, i + 1,             # FallPerc, Rarity, CompleteNum, ChangeGalviro_ID
             6, 0, 0, 0, 0, 16,          # GenTime 6 = any time, ..., ColliderRadius
             0, 0, 0, book,              # ColliderCenter, BookNumber
             0.0, 0.0, 1.0,              # BookRotX, BookOfsY, BookScale
             s(name, 40), s('', 120))
            + (1,) * 12 + (0,)           # Anim* = uv_anim id 1, EscapeSE 0 (none)
            + (10 if pest else 30, 0, 0,  # Hp (10 per tap), WarpTapNum, fluct
               0.1, 0.5, 1.25)           # GetNoteInterval, NoteScaleMin/Max
            + (PEST_NOTES if pest else NOTES)
            + (1.0, 0.5, 2.0, 1.0, 1.0, 30.0,  # Twincle life, fluct, interval, fluct, scale, size
               30.0, 0.0, wp_no, wp_lv))  # EscapeSec (doubled by the code), fluct, wallpaper


# iteminfo.bin, ItemInfo.BODY (240 B), index = item. Category (1 tree list, 2 consumables),
# Buy (points; items > 13 cost Buy x (bonsai level + 1), except 23-25 and 29), Money_ID
# (1: a real-money purchase), ParamA/B/C, UnlockItem_ID (1-based item that must be owned),
# UnlockId1/2 (1-30 book number caught, 31-39 bonsai level >= id-30), ShopNumber, name.
# Tree upgrades 1..8 are bought in the order the shop dialog allows (SceneManager_RegisterItem.cs):
# 3, 4, 1, 5, 6, 2, 7, 8, each raising the bonsai level by one.
# TREE_LV2, BIRDLIME and GROWTH cost no more than the points the tutorial leaves (7) and the
# bird-lime lasts seconds, so the shop can be played through without waiting for catches.
# TREE_LV3 and TREE_LV4 cost a point each and are opened by book 1 too, so bonsai level 4
# (where the countdown's ad skip shows) is three purchases after the tutorial.
# The Shop's tree list pages to start index 2 at most (SceneManager_EchoAndBonsaiLists.cs:763), so it never holds
# more than five entries: the bonsai, the next tree, DECO09, DECO10 and the watering can. The
# other decorations could not be reached there, so they are not for sale (Buy 0).
ITEM = '<hBBiiBB2xiiiBBBBB40s120s40s3xi'
ITEMS = [
    (1, 10, 0, 0, 0, 0, 0, 0, 0, 1, 'BONSAI'),       # owned from the start, shown sold
    (1, 1, 0, 0, 0, 0, 5, 1, 0, 4, 'TREE_LV4'),      # 3rd upgrade: level 3 -> 4
    (1, 180, 0, 0, 0, 0, 7, 22, 0, 7, 'TREE_LV7'),   # 6th: 6 -> 7
    (1, 4, 0, 0, 0, 0, 1, 1, 0, 2, 'TREE_LV2'),      # 1st: 1 -> 2 (the tutorial's catch opens it)
    (1, 1, 0, 0, 0, 0, 4, 1, 0, 3, 'TREE_LV3'),      # 2nd: 2 -> 3
    (1, 120, 0, 0, 0, 0, 2, 14, 0, 5, 'TREE_LV5'),   # 4th: 4 -> 5
    (1, 150, 0, 0, 0, 0, 6, 18, 0, 6, 'TREE_LV6'),   # 5th: 5 -> 6
    (1, 210, 0, 0, 0, 0, 3, 26, 0, 8, 'TREE_LV8'),   # 7th: 7 -> 8
    (1, 240, 0, 0, 0, 0, 8, 30, 0, 9, 'TREE_LV9'),   # 8th: 8 -> 9
    (1, 40, 0, 0, 0, 0, 0, 2, 0, 10, 'DECO09'),
    (1, 60, 0, 0, 0, 0, 0, 33, 0, 11, 'DECO10'),
    (1, 0, 0, 0, 0, 0, 0, 34, 0, 12, 'DECO11'),
    (1, 120, 1, 20, 0, 0, 0, 0, 0, 13, 'WATERCAN'),  # paid; ParamA: spawn wait -20 %
    (1, 0, 0, 0, 0, 0, 0, 35, 0, 14, 'DECO13'),
    (1, 0, 0, 0, 0, 0, 0, 35, 0, 15, 'DECO14'),
    (1, 0, 0, 0, 0, 0, 0, 36, 0, 16, 'DECO15'),
    (1, 0, 0, 0, 0, 0, 0, 36, 16, 17, 'DECO16'),
    (1, 0, 0, 0, 0, 0, 0, 37, 0, 18, 'DECO17'),
    (1, 0, 0, 0, 0, 0, 0, 37, 0, 19, 'DECO18'),
    (1, 0, 0, 0, 0, 0, 0, 38, 0, 20, 'DECO19'),
    (1, 0, 0, 0, 0, 0, 0, 39, 0, 21, 'DECO20'),
    (2, 10, 0, 1, 0, 10, 0, 32, 0, 101, 'REPEL1'),   # A: index 1, no pests for B h C min
    (2, 20, 0, 2, 0, 30, 0, 34, 0, 102, 'REPEL2'),   # A: index 2
    (2, 100, 1, 100, 0, 0, 0, 0, 0, 103, 'POINTS_S'),  # paid; ParamA: points given
    (2, 300, 1, 500, 0, 0, 0, 0, 0, 104, 'POINTS_M'),
    (2, 500, 1, 1200, 0, 0, 0, 0, 0, 105, 'POINTS_L'),
    (2, 15, 0, 1, 0, 10, 0, 33, 0, 106, 'MEDIUM1'),  # A: index 1, Hp x0.7 for B h C min
    (2, 30, 0, 2, 0, 30, 0, 35, 0, 107, 'MEDIUM2'),  # A: index 2, Hp x0.5
    (2, 1, 0, 0, 0, 3, 0, 32, 0, 108, 'BIRDLIME'),   # escape time x1.3 for A:B:C (3 s)
    (2, 5, 0, 0, 0, 0, 0, 1, 0, 109, 'GROWTH'),      # one caught Galviro gains a level
]


def item_row(i, cat, buy, money, a, b, c, unlock_item, u1, u2, shop, name):
    return (i + 1, cat, 0, buy, 0, i + 1, 0, a, b, c, unlock_item, u1, u2, 0, shop,
            s(name, 40), s('', 120), s('', 40), money)


# generationrate.bin, GenerationRate.BODY (20 B): every Galviro that has begun spawning by a
# level is in that level's group, for sprays 1..3, so Galviro 1 (caught in the tutorial) is in
# every group; the ones new at a level are three times as likely (RateA/B/C).
GENRATE = '<hBBB3xiii'

# lightinfo.bin, LightInfo.BODY (32 B): DAYLIGHT, EVENING, NIGHT, ROOM. Type 1 = directional.
LIGHT = '<hBBffBBBB6hBBBB'
LIGHT_ROWS = [
    (1, 1, 0, 1.0, 10.0, 255, 255, 255, 255, 0, 200, 300, 30, 180, 0, 128, 128, 128, 255),
    (2, 1, 0, 0.8, 10.0, 255, 190, 140, 255, 0, 200, 300, 30, 180, 0, 110, 90, 80, 255),
    (3, 1, 0, 0.5, 10.0, 130, 150, 255, 255, 0, 200, 300, 30, 180, 0, 50, 50, 80, 255),
    (4, 1, 0, 0.9, 10.0, 255, 240, 220, 255, 0, 200, 300, 30, 180, 0, 120, 110, 100, 255),
]

# uv_anim.bin, UVAnimInfo.BODY (6 B): one motion, script 1 of uv_anim_script (1-based).
UVANIM = '<hBxh'
UVANIM_ROWS = [(1, 0, 1)]

# play.bin, PlayInfo.BODY (4 B): 2 per eCharaID (before / after recording), all script 1.
PLAY = '<BBh'
PLAY_ROWS = [(i + 1, i // 2 + 1, 1) for i in range(66)]

# GPDnn.bin: the same 10 points for every level around a bonsai at the origin, inside what the
# camera (look-at y 110, distance 200..362, fov 40) shows. gen_id: 1 ground, 2 branch,
# 5 hanging, 10 sky (eGenID).
POINTS = [
    (1, -30.0, 50.0, 10.0), (1, 0.0, 48.0, 15.0), (1, 30.0, 50.0, 10.0),
    (2, -25.0, 90.0, 5.0), (2, 25.0, 110.0, -5.0), (2, -10.0, 140.0, 0.0),
    (5, 30.0, 85.0, 0.0), (5, -30.0, 120.0, 0.0),
    (10, -20.0, 165.0, 10.0), (10, 20.0, 170.0, -10.0),
]


def gpd(level):
    return b'GPD ' + struct.pack('<Bi', level, len(POINTS)) + b''.join(
        struct.pack('<ifff', *p) for p in POINTS)


# The English screens' own textures (UIManager.cs), loaded as en_ + name.
EN_TEXTURES = [
    'ui00tx0001_btnYes', 'ui00tx0001_btnNo', 'ui09tx0000_last', 'ui09tx0000_new',
    'ui09tx0000_pop', 'ui04tx0001_shop_bonsai', 'ui04tx0001_shop_shomohin',
    'ui04tx0001_shop_itemSold', 'galviro_LvPlate', 'ui06tx0002_zukan_per', 'galviro_title_tree',
    'ui01tx0000_btnBook', 'ui01tx0000_btnFarm', 'ui01tx0000_btnShop', 'ui01tx0000_btnTutorial',
    'ui07tx0003_zukanInfo', 'ui10tx0006_BonLvText', 'ui10tx0005_BonLevelup',
    'ui10tx0004_newspc', 'ui10tx0004_levelup',
]


def pack(entries):
    out = bytearray(struct.pack('<16siBBh', s('FILE_PACK', 16), 24 + 72 * len(entries),
                                ALIGN, 1, len(entries)))
    ofs = len(out) + 72 * len(entries)
    for name, data in entries:
        out += name.encode('utf-16-le').ljust(64, b'\0') + struct.pack('<ii', ofs, len(data))
        ofs += (len(data) + ALIGN - 1) // ALIGN * ALIGN
    for _, data in entries:
        out += data.ljust((len(data) + ALIGN - 1) // ALIGN * ALIGN, b'\0')
    return bytes(out)


def png():  # 4x4 RGBA, opaque white
    def chunk(kind, data):
        return struct.pack('>I', len(data)) + kind + data + struct.pack(
            '>I', zlib.crc32(kind + data) & 0xffffffff)
    rows = b''.join(b'\0' + b'\xff' * 16 for _ in range(4))
    return (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', 4, 4, 8, 6, 0, 0, 0))
            + chunk(b'IDAT', zlib.compress(rows)) + chunk(b'IEND', b''))


def main():
    root = sys.argv[1] if len(sys.argv) > 1 else os.path.dirname(
        os.path.dirname(os.path.abspath(__file__)))
    genrate = []
    for level in range(1, 10):
        for spray in range(1, 4):
            for i, g in enumerate(GALVIRO):
                if 0 < g[1] <= level:
                    rate = 30 if g[1] == level else 10
                    genrate.append((len(genrate) + 1, level, spray, i + 1, rate, rate, rate))
    entries = [
        ('spuitinfo.bin', table('KODAMA_SPUITINFO', SPUIT, SPUIT_ROWS)),
        ('bonsaiinfo.bin', table('KODAMA_BNSIINFO', BONSAI, BONSAI_ROWS)),
        ('kodamainfo.bin', table('KODAMA_INFO', KODAMA,
                                 [kodama_row(i, *g) for i, g in enumerate(GALVIRO)])),
        ('iteminfo.bin', table('KODAMA_ITEMINFO', ITEM,
                               [item_row(i, *it) for i, it in enumerate(ITEMS)])),
        ('generationrate.bin', table('KODAMA_GENRATE', GENRATE, genrate)),
        ('lightinfo.bin', table('KODAMA_LIGHTINFO', LIGHT, LIGHT_ROWS)),
        ('uv_anim.bin', table('KODAMA_UVANIM', UVANIM, UVANIM_ROWS)),
        ('play.bin', table('KODAMA_PLAY', PLAY, PLAY_ROWS)),
        ('uv_anim_script.bin', asb(PLAY_ANIM)),
        ('play_script.bin', asb(RETURN)),
    ] + [('GPD%02d.bin' % level, gpd(level)) for level in range(1, 10)]
    path = os.path.join(root, 'StreamingAssets', 'Bin', 'file.pkd')
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, 'wb') as f:
        f.write(pack(entries))
    print('wrote %s (%d entries)' % (path, len(entries)))
    tex = os.path.join(root, 'Resources', 'texture')
    os.makedirs(tex, exist_ok=True)
    # Every name src/ loads with Resources.Load("texture/..."): the digits, the wallpapers, the
    # coin and the level-up, each English screen's en_ copy, and the Galviro's name card and the
    # shop item's tile for each book number and item UI id of this pack.
    cards = ['ui07tx0003_zukan%03d' % n for n in sorted({g[3] for g in GALVIRO})]
    tiles = ['ui04tx0001_shop_item%03d' % (i + 1) for i in range(len(ITEMS))]
    names = (['galviro_num%d' % d for d in range(10)] + ['galviro_numPlus']
             + ['ui07tx0003_zukanNum%d' % d for d in range(10)]
             + ['galviroWP%02d' % n for n in range(1, 9)]
             + ['galviro_coin', 'ui10tx0004_levelup'] + cards + tiles
             + ['en_' + n for n in EN_TEXTURES + cards + tiles])
    for name in names:
        with open(os.path.join(tex, name + '.png'), 'wb') as f:
            f.write(png())
    print('wrote %d textures in %s' % (len(names), tex))


if __name__ == '__main__':
    main()
