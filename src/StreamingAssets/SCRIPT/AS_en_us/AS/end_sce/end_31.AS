Ending 31
end()
