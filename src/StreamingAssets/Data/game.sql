-- The game's local tables: items (shop, rewards) and avatars.
CREATE TABLE item (id INTEGER PRIMARY KEY, name TEXT NOT NULL, explain TEXT NOT NULL, sell INTEGER NOT NULL);
CREATE TABLE heads (id INTEGER PRIMARY KEY, des TEXT NOT NULL, day INTEGER NOT NULL);
-- issue 6: the shop catalogue's items (Shop/shop_china.json), ids 101-110.
INSERT INTO item (id, name, explain, sell) VALUES
  (101, '一袋金币', '1000金币', 0),
  (102, '一箱金币', '6000金币', 0),
  (103, '一袋宝石', '60宝石', 0),
  (104, '一箱宝石', '300宝石', 0),
  (105, '一把宝石', '20宝石', 0),
  (106, '蛋挞', '送给女孩,好感度+5', 100),
  (107, '玫瑰花', '送给女孩,好感度+20', 10),
  (108, '碎花连衣裙', '解锁一套连衣裙', 60),
  (109, '会员礼盒', '会员每日礼盒', 250),
  (110, '钻石项链', '送给女孩,好感度+100', 25);
